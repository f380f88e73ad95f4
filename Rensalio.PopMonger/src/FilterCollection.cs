/*
 * A filter list that judges a message as a group.
 */
using System.Collections.Generic;
using Rensalio.Mail.Mime;

namespace Rensalio.PopMonger
{
    public class FilterCollection : List<IFilter>
    {
        /// <summary>
        /// Any returns on the first pass, so an empty list fails; otherwise all must pass, and an
        /// empty list passes.
        /// </summary>
        public bool Pass(MailMessage message, FiltersPolicy policy)
        {
			if (policy == FiltersPolicy.Any)
			{
				foreach (IFilter filter in this)
				{
					if (filter.Pass(message))
						return true;
				}
				return false;
			}

			foreach (IFilter filter in this)
			{
				if (!filter.Pass(message))
					return false;
			}
			return true;
        }
    }

}
