/*
 * Answers whether the channel with the given Guid is a permanent one.
 */
using System;

namespace AoComponents.Services
{
    public interface ICanalesPermanentesInfoProvider
    {
        bool EsPermanente(Guid id);
    }
}
