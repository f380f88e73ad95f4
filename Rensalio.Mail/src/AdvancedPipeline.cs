/*
 * Queues mail commands and checks their responses in batches. Each added command waits in a FIFO
 * queue until one marked IsLast arrives. Then the connection is flushed once, and every queued
 * command, in the order added, checks its response against that connection.
 */
using System;
using System.Collections.Generic;

namespace Rensalio.Mail
{
    public class AdvancedPipeline:IPipeline
    {
        private MailConnection _connection;

        private Queue<IMailCommand> _commands = new Queue<IMailCommand>();
        public AdvancedPipeline(MailConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException();
            }
            _connection = connection;
        }

        public void AddCommand(IMailCommand command)
        {
            _commands.Enqueue(command);
            if (command.IsLast)
            {
                Flush();
            }
        }

        public void Flush()
        {
            // The flush runs once, before any response is checked. If a CheckResponse call throws,
            // the commands behind it stay queued for the next Flush.
            _connection.Flush();
            while (_commands.Count > 0)
            {
                IMailCommand command = _commands.Dequeue();
                command.CheckResponse(_connection);
            }
        }
    }
}
