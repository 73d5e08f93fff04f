/*
 * Exception that carries the CanalPermanente and the ErrorFuentePermanente involved. It passes no
 * message to the base Exception.
 */
using System;
using AoComponents.Model;

namespace AoComponents.Services
{
    public class FuentesNoValidasPermanenteException : Exception
    {
        public readonly CanalPermanente Permanente;
        public readonly ErrorFuentePermanente Error;

        public FuentesNoValidasPermanenteException(CanalPermanente permanente, ErrorFuentePermanente error)
        {
            Permanente = permanente;
            Error = error;
        }
    }
}
