/*
 * Hyperlink action that jumps to a Target inside the document; the target is required and fixed
 * once set.
 */
using System;

namespace Infragistics.Documents.Reports.XPS
{
	internal class GotoAction : Action
	{
		private Target _target;

		public GotoAction(Target target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			_target = target;
		}

		public override ActionType Type
		{
			get { return ActionType.Goto; }
		}

		public Target Target
		{
			get { return _target; }
		}
	}
}
