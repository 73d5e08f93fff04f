/*
 * Exposes the known Area items as an enumerable sequence.
 */
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IRepositorioAreas
    {
        IEnumerable<Area> Areas { get; }
    }
}
