/*
 * Holds how this server presents itself to devices: the connection settings passed in, the local
 * MAC read once at construction, and a network name capped at NetworkNameMaxLength characters. The
 * name starts as the machine name. Setting it trims the value first, and NetworkNameChanged is
 * raised only when the trimmed value differs from the stored one.
 */
using System;
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// This server as the devices see it: its name on the network, its MAC and its connection.
    /// </summary>
    internal class ServerInfo : IServer
    {
        public const int NetworkNameMaxLength = 32;

        private string _networkName;

        public ServerInfo(IServerConnectionConfiguration connection)
        {
            Connection = connection;
            LocalMAC = NetworkHelper.MacLocal;
            _networkName = Trim(Environment.MachineName);
        }

        public string LocalMAC { get; }
        public IServerConnectionConfiguration Connection { get; }

        public event EventHandler NetworkNameChanged;

        public string NetworkName
        {
            get => _networkName;
            set
            {
                var name = Trim(value);
                if (name == _networkName) return;
                _networkName = name;
                NetworkNameChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Null becomes an empty string. A 40-character name keeps only its first 32 characters.
        /// </summary>
        private static string Trim(string name)
        {
            name = name ?? "";
            return name.Length > NetworkNameMaxLength ? name.Substring(0, NetworkNameMaxLength) : name;
        }
    }
}
