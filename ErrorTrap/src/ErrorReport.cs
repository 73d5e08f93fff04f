/*
 * Holds one error report as a data contract whose members are written to JSON under snake_case
 * names. Timestamp is not itself a data member; it travels as the round-trip ISO 8601 string in
 * StringDate, and a string that cannot be parsed on read resets it to DateTime's default value
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ErrorTrap
{
    [DataContract]
    public class ErrorReport
    {
        public DateTime Timestamp;

        [DataMember(Name = "date")]
        public string StringDate { get { return Timestamp.ToString("o"); } set { try { Timestamp = DateTime.Parse(value); } catch (FormatException) { Timestamp = new DateTime(); } } }

        [DataMember(Name = "id_customer")]
        public int IDCustomer;

        [DataMember(Name = "os_version")]
        public String OSVersion;

        [DataMember(Name = "app_version")]
        public String AppVersion;

        [DataMember(Name = "is_net_exception")]
        public bool IsNetException;

        [DataMember(Name = "stacktrace")]
        public String StackTrace;

        [DataMember(Name = "last_log_entries")]
        public IList<String> UltimosSucesos;

        [DataMember(Name = "is_logger_enabled")]
        public bool IsLoggerEnabled;

        [DataMember(Name = "description")]
        public String Description;

        [DataMember(Name = "type")]
        public String TypeName;
    }
}
