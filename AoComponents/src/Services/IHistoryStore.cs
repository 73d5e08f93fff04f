/*
 * Keeps history entries per scope string: read them, update with data, or clear.
 */
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IHistoryStore
    {
        IEnumerable<HistoryEntry> GetEntries(string scope);
        void Update(string scope, string data);
        void Clear(string scope);
    }
}
