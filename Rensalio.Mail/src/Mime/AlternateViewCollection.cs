/*
 * A plain list of alternate views with no behaviour of its own.
 */
using System.Collections.Generic;

namespace Rensalio.Mail.Mime
{
	public class AlternateViewCollection : List<AlternateView>
	{
		#region Constructors

		public AlternateViewCollection()
		{}

		#endregion
	}
}
