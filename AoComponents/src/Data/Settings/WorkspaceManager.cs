/*
 * Keeps a list of saved form states that is loaded under the "workspace" key on construction and
 * written back through Encriptar and SetDataToDB. Entries are looked up by the form type's full
 * name or by a Guid, and each search scans from a start index and returns the first match, so with
 * duplicates the earliest added entry wins. InsertarDatos and Reset save immediately, while
 * BorrarDatos changes only the in-memory list until the next save.
 */
using System;
using System.Collections.Generic;
using TelveRel.Data.Util;

namespace AoComponents.Data.Settings;
public class WorkspaceManager : DataManagerBase
{
    List<FormStateBounds> _lista = new();

    public WorkspaceManager() : base("workspace")
    {
        RecargarDatos();
    }

    public int CuentaDatos(Type tipoFormulario)
    {
        int i = 0;
        int pos = -1;
        // Each search resumes one past the last hit; for types [A, B, A] it finds 0, then 2, then
        // -1, giving a count of 2.
        while ((pos = IndicePorTipo(tipoFormulario.FullName, pos + 1)) >= 0)
        {
            i++;
        }
        return i;
    }
    public int CuentaDatos(Guid idFormulario)
    {
        int i = 0;
        int pos = -1;
        while ((pos = IndicePorID(idFormulario, pos + 1)) >= 0)
        {
            i++;
        }
        return i;
    }
    public bool BorrarDatos(Type tipoFormulario, bool todas)
    {
        bool hecho = false;
        int pos = IndicePorTipo(tipoFormulario.FullName);
        if (pos >= 0)
        {
            _lista.RemoveAt(pos);
            hecho = true;
            // With todas set, the search restarts from index 0 after every removal until no entry
            // of that type remains; the result is true when at least one entry was removed.
            while (todas && (pos = IndicePorTipo(tipoFormulario.FullName)) >= 0)
                _lista.RemoveAt(pos);
        }

        return hecho;
    }
    public bool BorrarDatos(Guid idFormulario, bool todas)
    {
        bool hecho = false;
        int pos = IndicePorID(idFormulario);
        if (pos >= 0)
        {
            _lista.RemoveAt(pos);
            hecho = true;
            while (todas && (pos = IndicePorID(idFormulario)) >= 0)
                _lista.RemoveAt(pos);
        }

        return hecho;
    }
    public bool BorrarDatos(Type tipoFormulario) => BorrarDatos(tipoFormulario, false);
    public bool BorrarDatos(Guid idFormulario) => BorrarDatos(idFormulario, false);

    private int IndicePorTipo(string tipoFormulario, int startIndex)
    {
        for (int i = startIndex; i < _lista.Count; i++)
        {
            if (tipoFormulario == _lista[i].Tipo)
            {
                return i;
            }
        }
        return -1;
    }
    private int IndicePorTipo(string tipoFormulario) => IndicePorTipo(tipoFormulario, 0);
    private int IndicePorID(Guid idFormulario, int startIndex)
    {
        // Guid.Empty never matches, so counting, removing and fetching by that ID find nothing.
        if (idFormulario == Guid.Empty)
            return -1;
        for (int i = startIndex; i < _lista.Count; i++)
        {
            if (idFormulario == _lista[i].ID)
                return i;
        }
        return -1;
    }
    private int IndicePorID(Guid idFormulario) => IndicePorID(idFormulario, 0);

    private void GuardarDatos()
    {
        byte[] datosBytes = null;
        if (this.Encriptar(_lista, out datosBytes))
        {
            SetDataToDB(datosBytes);
        }
    }
    public void RecargarDatos()
    {
        byte[] datosBytes = GetDataFromDB();
        var datosLegibles = default(List<FormStateBounds>);
        // The list is replaced only when decoding succeeds; on failure the current list stays, and
        // a null result becomes an empty list.
        if (this.Desencriptar(datosBytes, out datosLegibles))
        {
            _lista = datosLegibles;
        }
        if (_lista == null)
            _lista = new();
    }

    public FormStateBounds ObtenerDatos(Guid idFormulario)
    {
        int pos = IndicePorID(idFormulario);
        if (pos == -1)
            return null;
        return _lista[pos];
    }
    public FormStateBounds ObtenerDatos(Type tipoFormulario)
    {
        int pos = IndicePorTipo(tipoFormulario.FullName);
        if (pos == -1)
            return null;
        return _lista[pos];
    }
    public FormStateBounds ObtenerDatos(System.Windows.Forms.Form formulario) => ObtenerDatos(formulario.GetType());

    public void InsertarDatos(FormStateBounds datos, bool reemplazar)
    {
        // At most one old entry is removed, and an ID match is preferred over a type match. Both
        // indexes are taken before any removal, and they stay valid because the type index is used
        // only when no ID matched. Without reemplazar, entries with the same type or ID
        // accumulate.
        if (reemplazar)
        {
            int posID = IndicePorID(datos.ID);
            int posTipo = IndicePorTipo(datos.Tipo);
            if (posID >= 0)
            {
                _lista.RemoveAt(posID);
            }
            else if (posTipo >= 0)
            {
                _lista.RemoveAt(posTipo);
            }
        }
        _lista.Add(datos);
        GuardarDatos();
    }
    public void InsertarDatos(FormStateBounds datos) => InsertarDatos(datos, false);
    public void Reset()
    {
        _lista.Clear();
        GuardarDatos();
    }
    public bool EstaVacio() => _lista.Count == 0;
}
