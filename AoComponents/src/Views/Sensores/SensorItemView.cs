/*
 * Wraps a sensor name for list display: equality, hashing and ordering all go by the raw Name,
 * while ToString shows a localized label built from board and sensor indexes extracted from that
 * name.
 */
using TelveRel.Localization;
using System;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Views.Sensores
{
    public class SensorItemView : IComparable<SensorItemView>
    {
        public SensorItemView( string sensorName )
        {
            Name = sensorName;
        }

        public IStringResources StringResources { get; set; }

        public string Name { get; }

        public string LocalizedName
        {
            get { return LocalizeSensorName( Name , StringResources ); }
        }

        public override string ToString()
        {
            return LocalizedName;
        }

        public override bool Equals( object obj )
        {
            var objectToCompare = obj as SensorItemView;
            return objectToCompare != null && Name.Equals( objectToCompare.Name );
        }

        public int CompareTo( SensorItemView other )
        {
            return Name.CompareTo( other.Name );
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
        
        public static string LocalizeSensorName( string sensorName, IStringResources resources)
        {
            // Indexes are shifted by one for display; an extracted board index of -1 or less gives
            // boardIndex <= 0, so only the sensor number shows, while board 1 and sensor 2 format
            // as "2/3" without resources.
            int boardIndex = SensorNameFieldsExtractor.GetBoardIndex( sensorName ) + 1;
            int sensorIndex = SensorNameFieldsExtractor.GetSensorIndex( sensorName ) + 1;

            if (resources == null)
            {
                return boardIndex <= 0 ? sensorIndex.ToString() : string.Format( "{0}/{1}" , boardIndex , sensorIndex );
            }
            return boardIndex <= 0
                ? resources.GetString( "common.sensornumero" , sensorIndex )
                : resources.GetString( "common.modulo_sensor_xy" , boardIndex , sensorIndex );
        }
    }
}
