/*
 * Stand-in for Wintellect.PowerCollections.MultiDictionary<TKey,TValue> (the PowerCollections
 * library is not available here). Only the members Rensalio.Mail and its callers use:
 * several values per key, keys and pairs kept in insertion order, an empty collection
 * for a missing key.
 */
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public class MultiDictionary<TKey, TValue>
    {
        private readonly bool _allowDuplicateValues;
        private readonly Dictionary<TKey, List<TValue>> _values = new Dictionary<TKey, List<TValue>>();
        private readonly List<TKey> _keys = new List<TKey>();

        public MultiDictionary(bool allowDuplicateValues)
        {
            _allowDuplicateValues = allowDuplicateValues;
        }

        public void Add(TKey key, TValue value)
        {
            List<TValue> list;
            if (!_values.TryGetValue(key, out list))
            {
                list = new List<TValue>();
                _values.Add(key, list);
                _keys.Add(key);
            }
            if (!_allowDuplicateValues)
            {
                int index = list.IndexOf(value);
                if (index >= 0)
                {
                    list[index] = value;
                    return;
                }
            }
            list.Add(value);
        }

        public bool Remove(TKey key)
        {
            if (!_values.Remove(key))
                return false;
            _keys.Remove(key);
            return true;
        }

        public bool Remove(TKey key, TValue value)
        {
            List<TValue> list;
            if (!_values.TryGetValue(key, out list) || !list.Remove(value))
                return false;
            if (list.Count == 0)
                Remove(key);
            return true;
        }

        public bool ContainsKey(TKey key)
        {
            return _values.ContainsKey(key);
        }

        public bool Contains(TKey key, TValue value)
        {
            List<TValue> list;
            return _values.TryGetValue(key, out list) && list.Contains(value);
        }

        public void Clear()
        {
            _values.Clear();
            _keys.Clear();
        }

        /// <summary>Number of keys.</summary>
        public int Count
        {
            get { return _keys.Count; }
        }

        /// <summary>The values of a key (a copy); empty for a missing key.</summary>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> list;
                if (_values.TryGetValue(key, out list))
                    return list.ToArray();
                return new TValue[0];
            }
        }

        public ICollection<KeyValuePair<TKey, TValue>> KeyValuePairs
        {
            get
            {
                List<KeyValuePair<TKey, TValue>> pairs = new List<KeyValuePair<TKey, TValue>>();
                foreach (TKey key in _keys)
                    foreach (TValue value in _values[key])
                        pairs.Add(new KeyValuePair<TKey, TValue>(key, value));
                return pairs;
            }
        }
    }
}
