/*
 * Holds an ordered list of composite elements and renders them either as their texts joined
 * directly or as their hints.
 */
using System.Collections.Generic;
using System.Text;

namespace Rensalio.PopMonger.Filters
{
    public class BlockComposite : List<BlockCompositeElem>
    {
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (BlockCompositeElem item in this)
                builder.Append(item.ToString());
            return builder.ToString();
        }

        public string GetHint()
        {
            StringBuilder builder = new StringBuilder();
            foreach (BlockCompositeElem item in this)
                builder.Append(item.GetHint() + " ");
            return builder.ToString();
        }

    }
}
