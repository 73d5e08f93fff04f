/*
 * Applies a scheduled volume change to the action's devices as a fixed value, an increment or an
 * amplification, chosen by the action's mode. The value is clamped to 0..100 for fixed values and
 * to -100..100 for the two relative modes before it reaches the volume assigner.
 */
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using System;

namespace AoComponents.Services.Programaciones
{
    public class AccionCambioVolumenRunner : IAccionRunner<AccionCambioVolumen>
    {
        public AccionCambioVolumenRunner(IAsignadorVolumenes asignador)
        {
            Asignador = asignador;
        }

        public IAsignadorVolumenes Asignador { get; }

        public void Run(AccionCambioVolumen accion)
        {
            // There is no default branch, so a mode not listed here does nothing and throws
            // nothing.
            switch (accion.Modo)
            {
                case ModoCambioVolumen.Fijo:
                    EjecutarValorFijo(accion);
                    break;

                case ModoCambioVolumen.Incremento:
                    EjecutarIncremento(accion);
                    break;

                case ModoCambioVolumen.Amplificacion:
                    EjecutarAmplificacion(accion);
                    break;
            }
        }

        /// <summary>
        /// Clamps by taking the lower of value and max, then the higher of that and min.
        /// Bounds(150, 0, 100) gives 100, and Bounds(-30, 0, 100) gives 0.
        /// </summary>
        private static int Bounds(int value, int min, int max) => Math.Max(min, Math.Min(value, max));
        private void EjecutarAmplificacion(AccionCambioVolumen accion) => Asignador.Amplificar(accion.Dispositivos, Bounds(accion.Valor, -100, 100));
        private void EjecutarIncremento(AccionCambioVolumen accion) => Asignador.Incrementar(accion.Dispositivos, Bounds(accion.Valor, -100, 100));
        private void EjecutarValorFijo(AccionCambioVolumen accion) => Asignador.Establecer(accion.Dispositivos, Bounds(accion.Valor, 0, 100));
    }
}
