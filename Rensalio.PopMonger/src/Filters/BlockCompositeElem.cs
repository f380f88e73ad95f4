#region using

using System.Text;
using Rensalio.PopMonger.Filters.Enum;

#endregion

namespace Rensalio.PopMonger.Filters
{
	#region BlockCompositeElem

	/// <summary>
	/// Represents a block in the <see cref="T:Rensalio.PopMonger.Filters.BlockComposite"/> tree. 
	/// </summary>
	public class BlockCompositeElem
	{
		#region constructors

		public BlockCompositeElem(BlockComposite composite)
		{
			_blockType = BlockType.Composite;
			_composite = composite;
		}

		public BlockCompositeElem(SearchBlock block)
		{
			_blockType = BlockType.Simple;
			_block = block;
		}
		#endregion

		#region data members
		BlockComposite _composite;
		SearchBlock _block;
		BlockType _blockType;
		SearchOperation _searchOperation;
		#endregion
		#region properties

		/// <summary>
		/// Gets or sets an operation is used to merge results of filtering.
		/// </summary>
		public SearchOperation SearchOperation
		{
			get
			{
				return _searchOperation;
			}
			set
			{
				_searchOperation = value;
			}
		}

		/// <summary>
		/// Gets a instance of <see cref="T:Rensalio.PopMonger.Filters.BlockComposite"/>.
		/// </summary>
		public BlockComposite Composite
		{
			get
			{
				return _composite;
			}

		}

		/// <summary>
		/// Gets an instance of <see cref="T:Rensalio.PopMonger.Filters.SearchBlock"/>.
		/// </summary>
		public SearchBlock Block
		{
			get
			{
				return _block;
			}
		}

		/// <summary>
		///  Gets the kind of block held by the element.
		/// </summary>
		public BlockType BlockType
		{
			get
			{
				return _blockType;
			}
		}

		/// <summary>
		/// Gets a value of an element.
		/// </summary>
		public object Value
		{
			get
			{
				switch (_blockType)
				{
					case BlockType.Composite:
						return _composite;
					case BlockType.Simple:
						return _block;
					default:
						return null;
				}
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Returns a string representation of the current
		/// <see cref="T:Rensalio.PopMonger.Filters.BlockCompositeElem"/>
		/// </summary>
		public override string ToString()
		{
			if (this.BlockType == BlockType.Composite)
			{
				return _composite.ToString();
			}
			return _block.ToString();
		}
		#endregion

		#region debug methods

		/// <summary>
		/// Gets a hint that describes the current element.
		/// </summary>
		/// <returns>A string that represents the current element.</returns>
		public string GetHint()
		{
			StringBuilder ret = new StringBuilder();
			if (_searchOperation != SearchOperation.None)
			{
				ret.Append(_searchOperation.ToString() + @" ");
			}
			switch (_blockType)
			{
				case BlockType.Simple:
					ret.Append(_block.GetHint());
					break;

				case BlockType.Composite:
					ret.Append(@"[");
					ret.Append(_composite.GetHint());
					ret.Append(@"]");
					break;
			}
			return ret.ToString();
		}

		#endregion
	}
	#endregion
}
