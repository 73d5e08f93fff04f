namespace Evbeto.AIP
{
	/// <summary>
	/// Modo de aplicación del volumen a un canal multicast
	/// </summary>
	public enum AudioVolumeMode
	{
		/// <summary>
		/// No aplica volumen, se asume 100 de audio
		/// </summary>
		DoNotApply = 0,
		/// <summary>
		/// Volumen fijo, el mismo para todos los dispositivos
		/// </summary>
		Fixed = 1,
		/// <summary>
		/// Not described here; of the other modes, DoNotApply assumes volume 100 and Fixed uses one
		/// volume for all devices.
		/// </summary>
		Factor = 2
	}
}
