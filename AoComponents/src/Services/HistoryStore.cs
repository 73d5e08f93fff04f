/*
 * Keeps history entries as rows of the HistorialInstantaneos table, with each Path prefixed by its
 * scope as "<scope>", so one table serves many scopes. Reads filter by that prefix and strip it.
 * Update and Clear change rows, then save pending changes through the table adapter and accept
 * them. On construction, rows that lack a prefix are first given the "default" scope and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;

using AoComponents.Model;
using ZenteTo;
using ZenteTo.ZenteToSetTableAdapters;
using Database = ZenteTo.ZenteToProvider;

namespace AoComponents.Services
{
    public class HistoryStore : IHistoryStore
    {
        private const string DefaultScope = "default";
        private readonly ZenteToSet _dataSet;

        private ZenteToSet.HistorialInstantaneosDataTable HistorialInstantaneosTable
        {
            get { return _dataSet.HistorialInstantaneos; }
        }

        public HistoryStore(ZenteToSet dataSet)
        {
            _dataSet = dataSet;
            AddDefaultScopeToExistingEntries();
        }

        public IEnumerable<ZenteToSet.HistorialInstantaneosRow> GetHistorialInstantaneosRows(string scope)
        {
            var prefix = BuildPrefix(scope);
            // The closing '>' in the prefix keeps scope "a" from also matching rows of scope "ab".
            return HistorialInstantaneosTable
                        .Where(row => row.Path.StartsWith(prefix));
        }

        public IEnumerable<HistoryEntry> GetEntries(string scope)
        {
            return GetHistorialInstantaneosRows(scope)
                        .Select(row => new HistoryEntry
                                       {
                                           Data = DecodeData(scope, row.Path),
                                           LastUpdate = row.Fecha
                                       });
        }

        public void Update(string scope, string data)
        {
            var dataToSave = EncodeData(scope, data);

            // Paths are compared with their prefix included, so the same data under two scopes
            // makes two rows. SingleOrDefault throws if more than one row holds the same encoded
            // path.
            var row = HistorialInstantaneosTable.SingleOrDefault(r => r.Path.Equals(dataToSave));
            if (row == null)
            {
                row = _dataSet.HistorialInstantaneos.NewHistorialInstantaneosRow();
                row.Path = dataToSave;
                row.Fecha = DateTime.Now;
                HistorialInstantaneosTable.Rows.Add(row);
            }

            // An existing row only has its Fecha reset to the current local time.
            row.Fecha = DateTime.Now;
            UpdateDatabase();
        }

        private void AddDefaultScopeToExistingEntries()
        {
            // Matches a leading '<', one or more word characters or hyphens, then '>', as in
            // "<default>" or "<cam-1>".
            Regex scopePattern = new Regex($@"^<(?:[\w\d-])+>");

            // Each row with an entry not prefixed by a scope give backwards compatibility
            // adding such prefix to row entry
            var rows = HistorialInstantaneosTable.Where(row => !scopePattern.IsMatch(row.Path));
            if (!rows.Any())
                return;

            foreach (var row in rows)
                row.Path = EncodeData(DefaultScope, row.Path);
            
            UpdateDatabase();
        }

        private string BuildPrefix(string scope)
        {
            if (string.IsNullOrEmpty(scope))
                scope = DefaultScope;

            // A null or empty scope becomes "default". For example, scope "cam1" gives "<cam1>",
            // so EncodeData("cam1", "x") returns "<cam1>x" and DecodeData cuts off those six
            // prefix characters.
            return $"<{scope}>";
        }

        private string EncodeData(string scope, string data)
        {
            var prefix = BuildPrefix(scope);
            return prefix + data;
        }

        private string DecodeData(string scope, string data)
        {
            var prefix = BuildPrefix(scope);
            return data.Substring(prefix.Length);
        }

        private void UpdateDatabase()
        {
            // GetChanges returns null when the table has nothing pending, so no save is sent.
            // After a save, AcceptChanges clears the pending state so the same changes are not
            // sent again.
            var rows = HistorialInstantaneosTable.GetChanges() as ZenteToSet.HistorialInstantaneosDataTable;
            if (rows == null)
                return;

            Database.GetInstance()
                    .Adaptadores.HistorialInstantaneosAdapter.Update(rows);

            HistorialInstantaneosTable.AcceptChanges();
        }

        public void Clear(string scope)
        {
            foreach (var row in GetHistorialInstantaneosRows(scope))
                row.Delete();

            UpdateDatabase();
        }

    }
}
