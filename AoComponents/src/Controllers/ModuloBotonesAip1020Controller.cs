/*
 * Builds a button-module page controller over one module. The constructor creates nine zone
 * controllers with indexes 0 to 8 and four action controllers with indexes 9 to 12, all over the
 * same module. The action controllers also receive the device file system. The display name
 * depends on the module's Number.
 */
using AoComponents.Controllers;
using AoComponents.Services;
using AoComponents.Views.Pages;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Resources;

namespace AoComponents.Controllers
{
    public class ModuloBotonesAip1020Controller : BaseViewController<IModuloBotonesAip1020View>, IModuloBotonesAip1020Controller
    {
        private IDeviceFileSystem _gestorArchivos;
        private IButtonsModule _modulo;
        private IRepositorioDispositivos _repositorioDispositivos = IocContainer.Current.Resolve<IRepositorioDispositivos>();

        /// <summary>
        /// Both lists are filled once, in the constructor, and are not changed anywhere else in
        /// this class.
        /// </summary>
        public IList<IBotonAccionAip1020Controller> Operaciones { get; } = new List<IBotonAccionAip1020Controller>();

        public IList<IBotonZonaAip1020Controller> Zonas { get; } = new List<IBotonZonaAip1020Controller>();

        public ModuloBotonesAip1020Controller(IButtonsModule moduloBotones, IDeviceFileSystem gestorArchivos)
        {
            _modulo = moduloBotones;
            _gestorArchivos = gestorArchivos;
            CargarControladoresZonasYAcciones();
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName
        {
            get
            {
                // Module 0 gets the base title; any other number is formatted into the expansion
                // text, so Number 2 yields the expansion_x string with 2.
                if (_modulo.Number == 0)
                    return ResourceManager.GetString("modulo_botones_base");

                return ResourceManager.GetString("modulo_botones_expansion_x", _modulo.Number);
            }
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        private void CargarControladoresZonasYAcciones()
        {
            // Nueve zonas
            for (int i = 0; i < 9; i++)
            {
                var zona = new BotonZonaAip1020Controller(_modulo, i);
                Zonas.Add(zona);
            }

            // The action indexes continue after the zones, so indexes 9, 10, 11 and 12 give four
            // actions and no index is used by both lists.
            for(int i = 9; i < 13; i++)
            {
                var accion = new BotonAccionAip1020Controller(_modulo, _gestorArchivos, i);
                Operaciones.Add(accion);
            }
        }
    }
}
