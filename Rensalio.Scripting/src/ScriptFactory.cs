using System;
using System.Collections.Generic;
using System.Threading;
using Rensalio.Common;
using Rensalio.Scripting.PhpScripting;

namespace Rensalio.Scripting
{
    /// <summary>
    /// This is a factory for cretion scripting engines
    /// </summary>
    public class ScriptFactory
    {
        Dictionary<FactoryItem, IScriptEngine> _engines = new Dictionary<FactoryItem, IScriptEngine>();
        Dictionary<string, IFactoryCreator<IScriptEngine>> _creators = new Dictionary<string, IFactoryCreator<IScriptEngine>>();

        private struct FactoryItem
        {
            public int ThreadID;
            public string EngineName;
            public FactoryItem(int threadID, string name)
            {
                ThreadID = threadID;
                EngineName = name;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ScriptFactory()
        {
            //registering available scripting engines

            AddEngine(CommonStringHelper.csharp, NetScriptingEngine.GetCreator(CommonStringHelper.csharp));
            AddEngine(CommonStringHelper.vbnet, NetScriptingEngine.GetCreator(CommonStringHelper.vbnet));
            AddEngine(CommonStringHelper.jscript, WshScriptEngine.GetCreator(CommonStringHelper.jscript));
            AddEngine(CommonStringHelper.vbscript, WshScriptEngine.GetCreator(CommonStringHelper.vbscript));
            AddEngine(CommonStringHelper.phpscript, PhpScriptingEngine.GetCreator(CommonStringHelper.phpscript));

        }

        /// <summary>
        /// This method registers a new scriptingEngine
        /// </summary>
        /// <param name="name">The name of the type</param>
        /// <param name="creator">The instance of the creator that would create the
        /// new instance of the requested type</param>
        public void AddEngine(string name, IFactoryCreator<IScriptEngine> creator)
        {
            _creators.Add(name, creator);
        }

        /// <summary>
        /// This method creates an instance of the script engine
        /// </summary>
        /// <param name="name">The name of the scripting language</param>
        /// <returns>Returns the instance of the scriting engine</returns>
        public IScriptEngine GetEngine(string name)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;

            FactoryItem fi = new FactoryItem(threadId, name);

            lock (_engines)
            {
                if (_engines.ContainsKey(fi))
                    return _engines[fi];

                IScriptEngine engine = _creators[name].Create();
                _engines[fi] = engine;
                return engine;
            }
        }

        
        /// <summary>
        /// This properties return the list of available engines
        /// </summary>
        public string[] ListOfEngines
        {
            get
            {
                string[] engList = new string[_creators.Keys.Count];
                _creators.Keys.CopyTo(engList, 0);
                return engList;
            }
        }

    }
}
