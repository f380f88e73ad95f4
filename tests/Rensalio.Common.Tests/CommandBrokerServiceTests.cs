using System;
using System.Collections.Generic;
using System.Threading;
using Rensalio.PopMonger.Commands;
using Xunit;

namespace Rensalio.Common.Tests
{
    public class CommandBrokerServiceTests
    {
        private sealed class RecordCommand : ICommand
        {
            private List<string> _done;
            private string _name;
            private bool _fail;
            private ManualResetEvent _ran = new ManualResetEvent(false);

            public RecordCommand(List<string> done, string name, bool fail)
            {
                _done = done;
                _name = name;
                _fail = fail;
            }

            public ManualResetEvent Ran
            {
                get { return _ran; }
            }

            public void Run()
            {
                lock (_done)
                {
                    _done.Add(_name);
                }
                _ran.Set();
                if (_fail)
                {
                    throw new InvalidOperationException("command failed");
                }
            }
        }

        [Fact]
        public void RunsQueuedCommandsInOrderSurvivesAThrowingOneAndStartsAgainAfterStop()
        {
            List<string> done = new List<string>();
            CommandBrokerService broker = new CommandBrokerService();
            broker.Enqueue(new RecordCommand(done, "a", false));
            broker.Enqueue(new RecordCommand(done, "b", true));
            RecordCommand c = new RecordCommand(done, "c", false);
            broker.Enqueue(c);
            broker.Start();
            Assert.True(c.Ran.WaitOne(5000));
            Assert.Equal(new string[] { "a", "b", "c" }, done.ToArray());

            lock (broker.SyncStop)
            {
                if (broker.State != TaskState.Stopped)
                {
                    Monitor.Wait(broker.SyncStop, 5000);
                }
            }
            Assert.Equal(TaskState.Stopped, broker.State);

            broker.Stop();
            RecordCommand d = new RecordCommand(done, "d", false);
            broker.Enqueue(d);
            Assert.False(d.Ran.WaitOne(300));

            broker.Start();
            Assert.True(d.Ran.WaitOne(5000));
            Assert.Equal(new string[] { "a", "b", "c", "d" }, done.ToArray());
            broker.Dispose();
        }
    }
}
