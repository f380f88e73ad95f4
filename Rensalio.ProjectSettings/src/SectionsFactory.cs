using System;
using System.Collections.Generic;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Creators of the project sections by name. The registrations are shared by every
    /// engine of the process (the first engine registers them once).
    /// </summary>
    public class SectionsFactory
    {
        #region Members

        private static readonly object _sync = new object();

        private static Dictionary<string, ISectionCreator> _creators = new Dictionary<string, ISectionCreator>();

        private static List<string> _names = new List<string>();

        #endregion

        #region Methods

        public void Register(string name, ISectionCreator creator)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (creator == null)
                throw new ArgumentNullException("creator");

            lock (_sync)
            {
                if (!_creators.ContainsKey(name))
                    _names.Add(name);
                _creators[name] = creator;
            }
        }

        /// <summary>
        /// Registered names in the order of registration.
        /// </summary>
        internal string[] Names
        {
            get
            {
                lock (_sync)
                {
                    return _names.ToArray();
                }
            }
        }

        internal ISectionCreator GetCreator(string name)
        {
            lock (_sync)
            {
                ISectionCreator creator;
                if (_creators.TryGetValue(name, out creator))
                    return creator;
                return null;
            }
        }

        #endregion
    }
}
