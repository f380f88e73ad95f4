/*
 * Caps how many mails go to one recipient address within a fixed time window, keeping a count and
 * window start per address in memory. The window length, cap and on/off switch are read from
 * application settings on every call.
 */
using System;
using System.Collections.Generic;
using Rensalio.Mail.Mime;
using Rensalio.Data;
using System.Data.SqlClient;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Send.Command;
using Rensalio.ProjectSettings;

namespace Rensalio.PopMonger.Send
{
    /// <summary>
    /// Helps prevent mail loop
    /// </summary>
    public sealed class LoopPreventor
    {
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// Keyed by the address string with the default case-sensitive comparer; entries are only
        /// added or reset, never removed.
        /// </summary>
        private Dictionary<string, LoopPreventorData> _mailBoxes = new Dictionary<string, LoopPreventorData>();

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="serviceProvider">service provider</param>
        public LoopPreventor(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Check the mail posibility
        /// </summary>
        /// <param name="address">recipient</param>
        /// <returns>true or false</returns>
        public bool IsAllowed(MailAddress address)
        {
            // No settings service, no settings, or loop prevention turned off lets every mail
            // through without counting.
            ApplicationSettingService ss = _serviceProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;
            if (ss == null)
                return true;

            ApplicationSettings apps = ss.ApplicationSettings;
            if (apps == null)
                return true;

            // is not LoopPrevention
            if (!apps.LoopPrevention)
                return true;

            if (_mailBoxes.ContainsKey(address.Address))
            {
                // Example with LoopMinutes 10 and LoopEmails 3: the first mail stores count 1, the
                // next two within 10 minutes raise it to 3, and a fourth is refused without
                // counting. The first mail 10 or more minutes after the window start resets the
                // count to 1 and starts a new window.
                if ((DateTime.Now - _mailBoxes[address.Address].Time).TotalMinutes < apps.LoopMinutes)
                {
                    if (_mailBoxes[address.Address].Count < apps.LoopEmails)
                    {
                        _mailBoxes[address.Address].Count += 1;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    _mailBoxes[address.Address].Count = 1;
                    _mailBoxes[address.Address].Time = DateTime.Now;
                    return true;
                }
            }
            else
            {
                // A first-seen address opens its window with count 1.
                _mailBoxes.Add(address.Address, new LoopPreventorData(1, DateTime.Now));
                return true;
            }
        }//IsAllowed ()	
    }
}
