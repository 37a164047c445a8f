/*
 * Lists ten transition effects; with no explicit values they are numbered 0 to 9 in declaration
 * order.
 */
using System;
using System.Windows.Forms;

namespace App.Licensing
{
	#region Enum
	public enum TransitionEffect
	{
		SlideRightToLeft,
		SlideLeftToRight,
		SlideTopToBottom,
		SlideBottmToTop,
		RollRightToLeft,
		RollLeftToRight,
		RollTopToBottom,
		RollBottmToTop,
		Blend,
		ExpandCollapse
	}
 	#endregion	
}
