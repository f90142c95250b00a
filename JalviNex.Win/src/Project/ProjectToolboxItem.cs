/*
 * Holds a toolbox entry's name and block view with a selection flag, and setting IsSelected raises
 * PropertyChanged for "IsSelected" only when the value actually changes, so bound views refresh
 * once per change.
 */
using System.ComponentModel;
using JalviNex.Win.Infrastructure;
using FLib;

namespace JalviNex.Win.Project
{
	public sealed class ProjectToolboxItem : ISelectable, INotifyPropertyChanged
	{

		public string Name { get { return _Name; } }
		public IBlockView View { get { return _View; } }

		public bool IsSelected {
			get { return _IsSelected; }
			set {
				if (value != _IsSelected) {
					_IsSelected = value;
					PropertyChanged.Raise(this, "IsSelected");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private bool _IsSelected = false;
		private readonly string _Name = string.Empty;
		private readonly IBlockView _View;

		public ProjectToolboxItem(string name, IBlockView view) {
			_Name = name;
			_View = view;
		}

	}

}
