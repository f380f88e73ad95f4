/*
 * Groups one task's settings: an active flag, a description, a filter policy, and the lists of
 * filters and actions it holds.
 */
using System.Collections.Generic;

namespace Rensalio.PopMonger
{
	public sealed class Task
	{
		private bool _active = false;
		List<IAction> _actions = new List<IAction>();
		List<IFilter> _filters = new List<IFilter>();
		private string _description = "";
		private FiltersPolicy _filterPolicy;
		
		
		/// <summary>
		/// Only getters are exposed, so callers change the lists in place rather than replacing
		/// them.
		/// </summary>
		public List<IAction> Actions
		{
			get
			{
				return _actions;
			}			
		}

		public List<IFilter> Filters
		{
			get
			{
				return _filters;
			}
		}
		
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public FiltersPolicy FilterPolicy
		{
			get
			{
				return _filterPolicy;
			}
			set
			{
				 _filterPolicy = value;
			}
		}
		
		public bool Active
		{
			get
			{
				return _active;
			}
			set
			{
				_active = value;
			}
		}
	}
}
