/*
 * Exception that carries the permanent channel which could not be created.
 */
using System;
using AoComponents.Model;

namespace AoComponents.Services
{
    public class PermanenteNoCreadoException : Exception
    {
        public readonly CanalPermanente Permanente;

        public PermanenteNoCreadoException(CanalPermanente permanente)
        {
            Permanente = permanente;
        }
    }
}
