/*
 * Wraps one sensor name string and exposes its parts through SensorNameFieldsExtractor, matching
 * the pattern again on every property read. Invalid names never throw here: text properties return
 * "" and index properties return -1. Equality and hashing use only the name string, so two
 * instances with the same text act as the same dictionary key.
 */
namespace Evbeto.AIP.IO.Sensors
{
    public class SensorNameFields
    {

        public string Name { get; }

        public SensorNameFields(string sensorName)
        {
            Name = sensorName;
        }

        public bool IsValid
        {
            get
            {
                return SensorNameFieldsExtractor.IsValid(Name);
            }
        }

        public string Domain
        {
            get
            {
                if (!IsValid) return "";
                return SensorNameFieldsExtractor.GetDomain(Name);
            }
        }

        /// <summary>
        /// -1 comes back both for an invalid name and for a valid name with no board segment, so
        /// check IsValid to tell the two apart.
        /// </summary>
        public int BoardIndex
        {
            get
            {
                if (!IsValid) return -1;
                return SensorNameFieldsExtractor.GetBoardIndex(Name);
            }
        }

        public int SensorIndex
        {
            get
            {
                if (!IsValid) return -1;
                return SensorNameFieldsExtractor.GetSensorIndex(Name);
            }
        }

        public string SensorClass
        {
            get
            {
                if (!IsValid) return "";
                return SensorNameFieldsExtractor.GetClassName(Name);
            }
        }

        public override bool Equals(object obj)
        {
            var fields = obj as SensorNameFields;
            return fields != null &&
                   Name.Equals(fields.Name);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
