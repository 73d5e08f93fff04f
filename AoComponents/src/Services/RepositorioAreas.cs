/*
 * Exposes the areas stored in the data set as Area objects, resolving each area's devices through
 * the device repository. The device repository is taken from the IoC container when the repository
 * is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model;
using ZenteTo;
using TelveRel;

namespace AoComponents.Services
{
    public class RepositorioAreas : IRepositorioAreas
    {
        private readonly ZenteToSet _data;
        private readonly IRepositorioDispositivos _repodispositivos =
            IocContainer.Current.Resolve<IRepositorioDispositivos>();

        public RepositorioAreas(ZenteToSet dataSet)
        {
            _data = dataSet;
        }

        /// <summary>
        /// Lazily projects each area row, so every enumeration builds new wrappers over the current
        /// rows.
        /// </summary>
        public IEnumerable<Area> Areas
            => _data.Areas.Select(areaData => new AreaRepositorio(areaData, _repodispositivos));

        /// <summary>
        /// Reads its name and devices straight from the row, so it reflects later edits to that
        /// row.
        /// </summary>
        private class AreaRepositorio : Area
        {
            private readonly IRepositorioDispositivos _repoDispositivos;
            private readonly ZenteToSet.AreasRow _row;

            public AreaRepositorio(ZenteToSet.AreasRow row, IRepositorioDispositivos repoDispositivos)
            {
                _row = row;
                _repoDispositivos = repoDispositivos;
            }

            public override string Nombre => _row.Nombre;

            /// <summary>
            /// Follows the area–device link rows to MACs and resolves each MAC in the device
            /// repository on every enumeration.
            /// </summary>
            public override IEnumerable<Dispositivo> Dispositivos =>
                _row.GetDispositivosAreasRows()
                    .Select(row => row.DispositivosRow.MAC)
                    .Select(mac => _repoDispositivos.DispositivoByMac(mac));
        }
    }
}
