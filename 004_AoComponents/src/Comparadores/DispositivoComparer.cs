using AoComponents.Model;
using System;
using System.Collections.Generic;

namespace AoComponents.Comparadores
{
    /// <summary>
    /// Orders devices by one chosen field. Ascendente is not used by Compare, so any reversal
    /// happens elsewhere.
    /// </summary>
    public class DispositivoComparer : System.Collections.Generic.IComparer<Dispositivo>
    {
        public enum CampoDispositivo
        {
            Ninguno = 0,
            EstaConectado,
            Nombre,
            Mac,
            Ip,
            Tipo,
            NombreCanal,
            TipoCanal,
            FuenteCanal,
            Volumen
        }

        public CampoDispositivo Campo { get; set; }
        public bool Ascendente { get; set; }

        public DispositivoComparer(CampoDispositivo campo, bool ascendente)
        {
            Campo = campo;
            Ascendente = ascendente;
        }

        override public string ToString()
        {
            return Enum.GetName(typeof(CampoDispositivo), Campo) + (Ascendente ? " ASC" : " DESC");
        }

        public int Compare(Dispositivo a, Dispositivo b)
        {
            switch (Campo) {
                case CampoDispositivo.Nombre:
                    return a.Name.CompareTo(b.Name);
                case CampoDispositivo.Mac:
                    return a.MAC.CompareTo(b.MAC);
                case CampoDispositivo.Tipo:
                    // Subtracting the enum values gives the order of declaration. For example,
                    // types 3 and 1 give 2, so the first sorts after.
                    return (int)a.Type - (int)b.Type;
                // Connected devices sort after disconnected ones.
                case CampoDispositivo.EstaConectado:
                    if (a.IsConnected != b.IsConnected)
                        return (a.IsConnected) ? 1 : -1;
                    else
                        return 0;
                case CampoDispositivo.Ip:
                    return a.IP.CompareTo(b.IP);
                case CampoDispositivo.NombreCanal:
                    return a.Canal.Nombre.CompareTo(b.Canal.Nombre);
                case CampoDispositivo.TipoCanal:
                    return (int)a.Canal.Tipo - (int)b.Canal.Tipo;
                case CampoDispositivo.FuenteCanal:
                    return a.Canal.MacGeneradora.CompareTo(b.Canal.MacGeneradora);
                case CampoDispositivo.Volumen:
                    // The difference is truncated toward zero, so volumes closer than 1 compare as
                    // equal. For example, 5.7 - 5.2 gives (int)0.5, which is 0.
                    return (int)(a.Volumen - b.Volumen);
            }
            // Ninguno and any unlisted value leave every pair equal.
            return 0;
        }

    }
}
