using System;
using System.Drawing;
using System.Windows.Forms;

namespace AoComponents.Data.Settings;

/// <summary>
/// A window's place in the workspace: its type, visibility, state and normal bounds.
/// </summary>
[Serializable]
public class FormStateBounds
{
    public Guid ID;
    public string Tipo;
    public FormWindowState? Estado;
    public Point Location;
    public Size? Size;
    public bool Visible;

    /// <summary>
    /// The window's state and bounds.
    /// </summary>
    public static FormStateBounds Create(Form form) => Create(form, true);

    /// <summary>
    /// Without conEstado, only the type and visibility.
    /// </summary>
    public static FormStateBounds Create(Form form, bool conEstado)
    {
        var datos = new FormStateBounds { Tipo = form.GetType().FullName, Visible = form.Visible };
        if (conEstado)
        {
            datos.Estado = form.WindowState;
            datos.PonerLimites(form);
        }
        return datos;
    }

    /// <summary>
    /// The bounds and visibility, not the state.
    /// </summary>
    public static FormStateBounds CreateBounds(Form form)
    {
        var datos = Create(form, false);
        datos.PonerLimites(form);
        return datos;
    }

    private void PonerLimites(Form form)
    {
        // A maximized or minimized window keeps its normal bounds in RestoreBounds.
        var limites = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        Location = limites.Location;
        Size = limites.Size;
    }
}
