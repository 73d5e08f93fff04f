/*
 * Sorts Dispositivo values by one selectable field. Compare asks CompareCampo for the ascending
 * order of the field in Campo, then negates the result when Ascendente is false. Campo and
 * Ascendente are settable, so one comparer can be switched to another field or direction between
 * sorts. ToString renders the current choice as the field name plus a direction, for example
 * "Nombre ASC".
 */
using AoComponents.Model;
using System;
using System.Collections.Generic;

namespace AoComponents.Comparadores
{
    /// <summary>
    /// Orders devices by one chosen field, ascending or descending.
    /// </summary>
    public class DispositivoComparer : System.Collections.Generic.IComparer<Dispositivo>
    {
        public enum CampoDispositivo
        {
            /// <summary>
            /// Ninguno has no case in CompareCampo, so it falls through to return 0 and every pair
            /// compares equal.
            /// </summary>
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
            // For a value outside the enum, GetName returns null, and the text is only the
            // direction suffix.
            return Enum.GetName(typeof(CampoDispositivo), Campo) + (Ascendente ? " ASC" : " DESC");
        }

        /// <summary>
        /// Descending order reverses the field's order.
        /// </summary>
        public int Compare(Dispositivo a, Dispositivo b)
        {
            int resultado = CompareCampo(a, b);
            // For example, with Nombre and Ascendente false, a result of -1 becomes 1, so the
            // later name comes first.
            return Ascendente ? resultado : -resultado;
        }

        /// <summary>
        /// A device without a channel (or, offline, without an IP) sorts as an empty text.
        /// </summary>
        private int CompareCampo(Dispositivo a, Dispositivo b)
        {
            switch (Campo) {
                case CampoDispositivo.Nombre:
                    // CompareTo is called on a.Name, so the first device needs a non-null Name;
                    // the string.Compare calls used for the other text fields accept nulls.
                    return a.Name.CompareTo(b.Name);
                case CampoDispositivo.Mac:
                    return a.MAC.CompareTo(b.MAC);
                case CampoDispositivo.Tipo:
                    // Enum values are subtracted, so only the sign matters. For example, types 3
                    // and 1 give 2, which means a sorts after b.
                    return (int)a.Type - (int)b.Type;
                case CampoDispositivo.EstaConectado:
                    // In ascending order, a connected device sorts after a disconnected one. If
                    // only a is connected, the result is 1.
                    if (a.IsConnected != b.IsConnected)
                        return (a.IsConnected) ? 1 : -1;
                    else
                        return 0;
                case CampoDispositivo.Ip:
                    return string.Compare(a.IP, b.IP);
                case CampoDispositivo.NombreCanal:
                    // A missing Canal becomes a null name, and string.Compare places null before
                    // any non-null text.
                    return string.Compare(a.Canal?.Nombre, b.Canal?.Nombre);
                case CampoDispositivo.TipoCanal:
                    // A missing Canal counts as StreamType.Unknown, so devices without a channel
                    // group with channels of unknown type.
                    return (int)(a.Canal?.Tipo ?? Evbeto.AIP.StreamType.Unknown) - (int)(b.Canal?.Tipo ?? Evbeto.AIP.StreamType.Unknown);
                case CampoDispositivo.FuenteCanal:
                    return string.Compare(a.Canal?.MacGeneradora, b.Canal?.MacGeneradora);
                case CampoDispositivo.Volumen:
                    // Volumes are compared by value, so any difference orders them. For example, 7
                    // sorts after 5.
                    return a.Volumen.CompareTo(b.Volumen);
            }
            return 0;
        }

    }
}
