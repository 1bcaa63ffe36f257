using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal class RowColumnBinaryTreeNode<T> : BinaryTreeNode where T : RowColumnBase
	{
	}
}
