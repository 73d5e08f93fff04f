/*
 * Maps event relay actions to RelesEventos rows and back. Create and update both run
 * MergeChangesToRow inside an edit. That method splits the relay name into the device MAC and the
 * relay index, and links the row to the matching device row.
 */
using AoComponents.Model.Devices;
using AoComponents.Model.IO;
using ZenteTo;
using Evbeto.AIP.IO.Sensors;
using System.Data;
using System.Linq.Expressions;

namespace AoComponents.Model.Events
{
    public static class RelesEventosRowHelper
    {
        /// <summary>
        /// The returned row is not yet added to the RelesEventos table.
        /// </summary>
        public static ZenteToSet.RelesEventosRow CreateNewRowFromModel(DeviceAction relay, ZenteToSet dataset)
        {
            var row = dataset.RelesEventos.NewRelesEventosRow();

            row.BeginEdit();

            MergeChangesToRow(row, relay);

            row.EndEdit();

            return row;
        }

        /// <summary>
        /// Only the name is read back, and the relay is always marked active.
        /// </summary>
        public static Relay ToModel(ZenteToSet.RelesEventosRow row)
        {
            return new Relay
            {
                Name = row.NombreRele,
                IsActive = true
            };
        }

        public static void Update(ZenteToSet.RelesEventosRow row, DeviceAction relay)
        {
            row.BeginEdit();

            MergeChangesToRow(row, relay);

            row.EndEdit();
        }

        private static void MergeChangesToRow(ZenteToSet.RelesEventosRow row, DeviceAction relay)
        {
            var mac = SensorNameFieldsExtractor.GetDomain(relay.Name);
            row.Rele = SensorNameFieldsExtractor.GetSensorIndex(relay.Name);
            row.DispositivosRow = (row.Table.DataSet as ZenteToSet).Dispositivos.FindByMAC(mac);
            row.NombreRele = relay.Name;
        }
    }
}
