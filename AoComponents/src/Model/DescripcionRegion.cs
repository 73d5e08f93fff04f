using TelveRel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace AoComponents.Model
{
	/// <summary>
	/// Clase que representa una región que se ha especificado en el sistema.
	/// </summary>
	[DataContract]
	public class DescripcionRegion : ObservableObject
	{
		/// <summary>
		/// Crea una nueva instancia de DescripcionRegion.
		/// </summary>
		public DescripcionRegion()
		{
			_nombre = "";
			Region = RelativeRectangle.Emtpy;
		}

		/// <summary>
		/// Crea una nueva instancia de DescripcionRegion con una región asociada.
		/// </summary>
		/// <param name="region">La región de este objeto.</param>
		public DescripcionRegion(RelativeRectangle region)
		{
			// Without an explicit name the region's text is used as its name.
			Region = region;
			_nombre = this.Region.ToString();
		}

		/// <summary>
		/// Indica si la región es vacía.
		/// </summary>
		public bool IsEmpty
		{
			// Empty needs both an empty name and an empty region; a named empty region is not
			// empty.
			get { return String.IsNullOrEmpty(_nombre) && Region.IsEmpty; }
		}

		/// <summary>
		/// La región de esta descripción.
		/// </summary>
		[DataMember]
		public RelativeRectangle Region { get; private set; }

		private string _nombre;
		/// <summary>
		/// El nombre de la región.
		/// </summary>
		[DataMember]
		public string Nombre
		{
			get { return _nombre; }
			set { SetValue(ref _nombre, value); }
		}

	}

	/// <summary>
	/// Clase que serializa la definicion de las regiones
	/// </summary>
	public abstract class DescripcionRegionSerializer
	{
		/// <summary>
		/// Guarda una lista de <see cref="DescripcionRegion"/> en un archivo en formato JSON
		/// </summary>
		/// <param name="data"></param>
		/// <param name="path"></param>
		public static void SerializarParaArchivo(IList<DescripcionRegion> data, string path)
		{
			using (var ms = new MemoryStream())
			using (var sw = new StreamWriter(path))
			{
				// The JSON is written to memory first and then copied to the file as text; the
				// file opened by StreamWriter is overwritten.
				new DataContractJsonSerializer(typeof(List<DescripcionRegion>)).WriteObject(ms, data);

				// The stream must be rewound, otherwise the reader would start at the end and
				// write nothing.
				ms.Position = 0;
				using (var sr = new StreamReader(ms))
				{
					sw.Write(sr.ReadToEnd());
					return;
				}
			}
		}

		/// <summary>
		/// Lee <see cref="DescripcionRegion"/> desde un archivo json
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static IList<DescripcionRegion> DeserializarArchivo(string path)
		{
			using (var ms = new MemoryStream())
			using (var sr = new StreamReader(path))
			using (var sw = new StreamWriter(ms))
			{
				var ser = new DataContractJsonSerializer(typeof(List<DescripcionRegion>));

				sw.Write(sr.ReadToEnd());
				// Flush pushes buffered text into the memory stream before it is rewound and
				// parsed.
				sw.Flush();
				ms.Position = 0;
				// The file text is read whole and parsed as a list; content not matching that
				// shape throws a serialization exception.
				return (List<DescripcionRegion>)ser.ReadObject(ms);
			}
		}

		/// <summary>
		/// Lee <see cref="DescripcionRegion"/> desde un json
		/// </summary>
		/// <param name="json"></param>
		/// <returns></returns>
		public static IList<DescripcionRegion> Deserializar(string json)
		{
			// The JSON string is encoded as UTF-8 bytes before parsing; a null json throws.
			using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
			{
				return  (List<DescripcionRegion>)new DataContractJsonSerializer(typeof(List<DescripcionRegion>)).ReadObject(stream);
			}
		}
	}
}
