using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelveRel.Localization;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Lista associativa per caricare liste da tradurre e caricare nelle combobox
    /// </summary>
    public class BindableValueList<T> : IEnumerable
    {
        private Dictionary<string, T> _innerList;

        public BindableValueList()
        {
            _innerList = new Dictionary<string, T>();
        }

        /// <summary>
        /// Ritorna la lista associativa
        /// </summary>
        public IList<BindableValue<T>> List =>
            _innerList.Select(kv => new BindableValue<T>(kv.Key, kv.Value)).ToArray();

        /// <summary>
        /// Aggiunge una voce alla lista
        /// </summary>
        /// <param name="text">Testo, verrà tradotto</param>
        /// <param name="value">Valore associato al testo</param>
        public void Add(string text, T value)
        {
            // An empty text is rejected like a null one, with ArgumentNullException in both cases.
            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }
            // Dictionary.Add throws ArgumentException on a duplicate text, so each text can appear
            // only once in the list.
            _innerList.Add(text, value);
        }

        /// <summary>
        /// Rende la lista enumerabile
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Enumerates KeyValuePair<string, T> entries, not BindableValue<T>; the order of a
            // Dictionary is not guaranteed.
            return _innerList.GetEnumerator();
        }

        /// <summary>
        /// Every item receives the same resourceManager; the key goes into Text and is not
        /// translated here.
        /// </summary>
        public IList<LocalizedBindableValue<T>> GetLocalizedList(IStringResources resourceManager)
        {
            return _innerList.Select(kv => new LocalizedBindableValue<T>(resourceManager) {Text = kv.Key, Value = kv.Value}).ToArray();
        }
    }
}
