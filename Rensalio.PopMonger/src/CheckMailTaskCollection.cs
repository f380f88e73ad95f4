/*
 * Names a plain list of CheckMailTask items with no added members.
 */
using System.Collections.Generic;

namespace Rensalio.PopMonger
{
	public class CheckMailTaskCollection : List<CheckMailTask>
	{
	}
}
