using System;
using System.Collections.Generic;

namespace Rensalio.Common
{
    /// <summary>
    /// Factory method pattern - created object impelements the IFactoryCreator interface.
    /// Almost Singleton design pattern.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class Factory<T> where T : IFactoryCreator<T>
    {
        private static Dictionary<string, T> _factory = new Dictionary<string, T>();
        /// <summary>
        /// Registrate key <paramref name="name"/> with a object <paramref name="provider"/>.
        /// </summary>
        public void Register(string name, T provider)
        {
            if (string.IsNullOrEmpty(name) || provider == null)
            { throw new ArgumentNullException(); }



            _factory.Add(name, provider);
        }
        /// <summary>
        /// Creates a new instance of key <paramref name="name"/>.
        /// </summary>
        public T Create(string name)
        {
            if (string.IsNullOrEmpty(name))
            { throw new ArgumentNullException(); }



            if (_factory.ContainsKey(name) != true)
            {
                throw new ArgumentException("Can't find element");
            }

            return _factory[name].Create();
        }

        public static int FactoryCount
        {
            get
            {
                return _factory.Count;
            }
        }
    }
}
