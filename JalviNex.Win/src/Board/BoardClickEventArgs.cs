/*
 * Carries the board cell of a click or double click from the board display to its subscribers.
 */
using System;
using JalviNex.Core;
using JalviNex.Win.Infrastructure;

namespace JalviNex.Win.Board {
	public sealed class BoardClickEventArgs : EventArgs {
		public readonly Point Position = Point.Invalid;
		public BoardClickEventArgs(Point pos) {
			Position = pos;
		}
	}
}
