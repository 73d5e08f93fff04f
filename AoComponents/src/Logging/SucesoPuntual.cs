/*
 * Describes a point-in-time event tied to a device and an audio stream, with an optional JSON
 * payload string. The two short constructors stamp a fresh Guid and the local time, then chain to
 * the full constructor, which also accepts an existing identifier and timestamp.
 * GetDataAsDictionary parses the payload into string pairs.
 */
using Evbeto.AIP;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace AoComponents.Logging
{
    public class SucesoPuntual : SucesoAbstract
    {
        protected IDevice _dispositivo;
        protected TipoSucesoPuntual _tipo;
        protected IAudioStream _canal;
        protected string _data;

        /// <summary>
        /// The payload defaults to an empty string, which GetDataAsDictionary turns into an empty
        /// dictionary.
        /// </summary>
        public SucesoPuntual(
            TipoSucesoPuntual tipo,
            IDevice dispositivo,
            IAudioStream canal) :
            this(Guid.NewGuid(), DateTime.Now, tipo, dispositivo, canal, "")
        {
        }

        public SucesoPuntual(
            TipoSucesoPuntual tipo,
            IDevice dispositivo,
            IAudioStream canal,
            string data) :
            this(Guid.NewGuid(), DateTime.Now, tipo, dispositivo, canal, data)
        {
        }

        public SucesoPuntual(Guid uuid, DateTime timestamp, TipoSucesoPuntual tipo, IDevice dispositivo, IAudioStream canal, string data)
            :
            base(uuid, timestamp)
        {
            _dispositivo = dispositivo;
            _canal = canal;
            _tipo = tipo;
            _data = data;
        }

        public IDevice Dispositivo
        {
            get
            {
                return _dispositivo;
            }
        }

        public TipoSucesoPuntual Tipo
        {
            get
            {
                return _tipo;
            }
        }

        public IAudioStream Canal
        {
            get
            {
                return _canal;
            }
        }

        public string Data
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// The method walks every token of the payload, so names inside nested objects are
        /// collected too. For example, {"a":{"b":"x"},"n":5} yields only b=x, because the value of
        /// a is an object and the value of n is a number. A null Data makes StringReader throw, and
        /// malformed JSON throws from the reader.
        /// </summary>
        public Dictionary<string, string> GetDataAsDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            using (StringReader stringReader = new StringReader(Data))
            using (JsonTextReader reader = new JsonTextReader(stringReader))
            {
                while (reader.Read())
                {
                    // Tokens other than property names, such as the opening brace, are passed over.
                    if (reader.TokenType != JsonToken.PropertyName)
                    {
                        continue;
                    }
                    string property = Convert.ToString(reader.Value);
                    // Advances to the value of the name just read; if no token follows, parsing
                    // stops.
                    if (!reader.Read())
                    {
                        break;
                    }
                    if (reader.TokenType == JsonToken.String)
                    {
                        String value = Convert.ToString(reader.Value);

                        // Add throws ArgumentException when a name repeats, including the same
                        // name appearing in two nested objects.
                        dict.Add(property, value);
                    }
                }
            }
            return dict;
        }
    }
}
