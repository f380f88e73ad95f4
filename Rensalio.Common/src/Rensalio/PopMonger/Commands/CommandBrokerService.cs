using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using Rensalio.Common;

namespace Rensalio.PopMonger.Commands
{
    /// <summary>
    /// Представляет очередь Команд и механизм их обработки.
    /// </summary>
    public class CommandBrokerService : ICommandBrokerService, IDisposable
    {
        private Thread _workerThread;
        private Queue<ICommand> _commands = new Queue<ICommand>();

        private TaskState _state = TaskState.Stopped;
        
        private object _syncRoot = new object();
        private object _syncStop = new object();

        /// <summary>
        /// Создает экземпляр класса CommandBrokerService
        /// </summary>
        public CommandBrokerService()
        {
            _workerThread = new Thread(new ThreadStart(WorkerMethod));
            _workerThread.IsBackground = true;
        }

        /// <summary>
        /// Добавляет Команду на выполнение в очередь.
        /// </summary>
        /// <param name="command">Команда, которая будет помещена в очередь.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Enqueue(ICommand command)
        {
            lock (_syncRoot)
            {
                _commands.Enqueue(command);
                _state = TaskState.Starting;
                Monitor.Pulse(_syncRoot);
            }
        }

        /// <summary>
        /// Очищает очередь необработанных команд.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Free()
        {
            lock (_syncRoot)
            {
                _commands.Clear();
            }
        }

        /// <summary>
        /// Принудительный перезапуск службы. Текущая команда прерывается,
        /// очистка очереди команд не происходит.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Restart()
        { 
            _workerThread.Abort();
            _workerThread = new Thread(new ThreadStart(WorkerMethod));
            _workerThread.IsBackground = true;
            _workerThread.Start();
        }
        /// <summary>
        /// Запуск службы.
        /// </summary>
        public void Start()
        {
            // A stopped (aborted) worker can't be started again: a new one takes the queue over.
            if ((_workerThread.ThreadState & (ThreadState.Stopped | ThreadState.Aborted | ThreadState.AbortRequested)) != 0)
            {
                _workerThread = new Thread(new ThreadStart(WorkerMethod));
                _workerThread.IsBackground = true;
            }
            if ((_workerThread.ThreadState & ThreadState.Unstarted) != 0)
            {
                _workerThread.Start();
            }
        }
        /// <summary>
        /// Останавливает службу, прекращает выполнение текущей команды.
        /// Не очищает очередь неиспонлненных команд.
        /// </summary>
        public void Stop()
        {
            _workerThread.Abort();
            _workerThread = new Thread(new ThreadStart(WorkerMethod));
            _workerThread.IsBackground = true;
        }
        /// <summary>
        /// Приостанавливает службу
        /// </summary>
        public void Pause()
        {
            _workerThread.Suspend();
        }
        /// <summary>
        /// Возобновление работы службы
        /// </summary>
        public void Resume()
        {
            _workerThread.Resume();
        }

        /// <summary>
        /// Возвращает текущее состояние
        /// </summary>
        public TaskState State
        {
            get { return _state; }
        }
        /// <summary>
        /// Объект синхронизации
        /// </summary>
        public object SyncStop
        {
            get { return _syncStop; }
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            _workerThread.Abort();
        }

        /// <summary>
        /// Основной метод службы - выполнение команд
        /// </summary>
        private void WorkerMethod()
        {
            try
            {
            while (true)
            {
                ICommand command = null;

                // если очередь пуста, поток ждет сигнала Monitor.Pulse, после чего снова проверяет очередь.
                lock (_syncRoot)
                {
                    if (_commands.Count > 0)
                    {
                        command = _commands.Dequeue();
                    }
                
                    if (command == null)
                    {
                        Monitor.Wait(_syncRoot);
                        continue;
                    }
                }

                try
                {
                    command.Run();
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // A failing command must not end the worker: the queue goes on with the next one.
                    Rensalio.Common.Log.SystemLog.WriteToLog(ex);
                }
                lock (_syncRoot)
                {
                    if (_commands.Count == 0)
                    {
                        lock (SyncStop)
                        {
                            _state = TaskState.Stopped;
                            Monitor.Pulse(SyncStop);
                        }
                    }
                }
            }
            }
            catch (ThreadAbortException)
            {
                
            }
        }
    }
}
