using Evbeto.AIP;

namespace AoComponents.Model
{
	/// <summary>
	/// Representa una medida entre DBs y volumen
	/// </summary>
	public class DBVolumenModel
    {
		/// <summary>
		/// Los DBs, usualmente negativos
		/// </summary>
        public int DBs { get; set; }
		/// <summary>
		/// Si el calculo en base a estos DBs ha sido interpolado
		/// </summary>
        public bool Interpolado { get; set; }
		/// <summary>
		/// El volumen correspondiente
		/// </summary>
        public int Volumen { get; set; }

		/// <summary>
		/// Constructor por defecto
		/// </summary>
		public DBVolumenModel() { }
		/// <summary>
		/// Construye una nueva DBVolumenModel
		/// </summary>
		/// <param name="valor">la pareja volumen - DBs</param>
        public DBVolumenModel(VolumeDBValue valor)
        {
            // Interpolado copies the library's Interpoled flag; no scaling happens, so DBs and
            // Volumen keep the device's units.
            DBs = valor.DBs;
            Interpolado = valor.Interpoled;
            Volumen = valor.Volume;
        }
    }
}
