using Evbeto.AIP;

namespace AoComponents.Model
{
	/// <summary>
	/// Información para una operacion de SET en un dispositivo
	/// </summary>
	public class DeviceOperationInfo
	{
		/// <summary>
		/// El color
		/// </summary>
		public ButtonColor ColorDescriptor { get; set; }
		/// <summary>
		/// El nombre
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Tipo de dispositivo
		/// </summary>
		public DeviceType Type { get; set; }
	}
}
