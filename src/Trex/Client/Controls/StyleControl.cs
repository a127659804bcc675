/*
 * Keeps a DiagramStyle and the active StyleView in step. Edits coming from the view reach the
 * style through Update, ApplyProperties and the typeface helpers. Property changes on the style go
 * the other way: they are raised again as PropertyChanged and applied to the active view. While
 * StylePropertyChanged runs inside an UpdateScope bound to SetUpdating, the _isUpdating flag makes
 * ApplyProperties and ApplyTypeface skip their writes. SetCurrentView decides which view is wired
 * up.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using DoubleUtil = global::Quaratia.Platform.MathUtil;

namespace Trex.Client.Controls
{
	public class StyleControl
	{
		#region Public fields

		public StyleView DefaultView;
		public StyleView CurrentView;

		#endregion

		#region Private fields

		private readonly DiagramStyle _style;
		private readonly InsertLinkControl _insertLink;
		private readonly WeakEventSource<PropertyChangedEventArgs<PName>> _propertyChanged;
		/// <summary>
		/// While true, ApplyProperties and ApplyTypeface return without touching the style. It is
		/// written only through SetUpdating.
		/// </summary>
		private bool _isUpdating;
		private readonly WeakEventSource _currentStyleChanged;
		/// <summary>
		/// Created on the first StyleChanged subscription, so it stays null until then and every
		/// use must check for null.
		/// </summary>
		private WeakEventSource<PropertyChangedEventArgs<PName>> _styleChanged;

		#endregion

		#region Constructor

		public StyleControl(DiagramStyle style, InsertLinkControl insertLink)
		{
			_propertyChanged = new WeakEventSource<PropertyChangedEventArgs<PName>>();
			_currentStyleChanged = new WeakEventSource();

			_style = style;
			// Style returns _style, so this subscription has to come after the field is assigned.
			Style.AddPropertyChangedHandler(StylePropertyChanged);
			_insertLink = insertLink;
		}

		#endregion

		#region Public events and properties

		public event EventHandler<PropertyChangedEventArgs<PName>> PropertyChanged { add { _propertyChanged.Add(value, true); } remove { _propertyChanged.Remove(value); } }

		public event EventHandler CurrentStyleChanged { add { _currentStyleChanged.Add(value, true); } remove { _currentStyleChanged.Remove(value); } }

		public event EventHandler<PropertyChangedEventArgs<PName>> StyleChanged
		{
			add
			{
				if (_styleChanged == null)
					_styleChanged = new WeakEventSource<PropertyChangedEventArgs<PName>>();
				_styleChanged.Add(value, true);
			}
			remove
			{
				_styleChanged?.Remove(value);
			}
		}

		public StyleView ActiveView
		{
			// Falls back to DefaultView when no current view is set, and is null if neither view
			// has been set.
			get { return CurrentView ?? DefaultView; }
		}

		public DiagramStyle Style
		{
			get { return _style; }
		}

		public InsertLinkControl InsertLink
		{
			get { return _insertLink; }
		}

		public object this[PName name]
		{
			get { return Style[name].GetValue(); }
			set { Style[name].SetValue(value); }
		}

		public Guid BaseStyleId
		{
			get
			{
				// An indeterminate base style id is reported as Guid.Empty.
				if (!Style.GetBaseStyleId().Indeterminate)
					return Style.GetBaseStyleId().Value;
				return Guid.Empty;
			}
		}

		public DiagramStyle BaseStyle
		{
			set
			{
				// Null is ignored, so this setter cannot clear the base style.
				if (value != null)
					Style.BaseStyle = value;
			}
		}

		public AxStringAlignment HorizontalAlignment
		{
			set
			{
				// None means "leave unchanged" rather than a value to store.
				if (value != AxStringAlignment.None)
					Style.GetHorizontalAlignment().Set(value);
			}
		}

		public AxStringAlignment VerticalAlignment
		{
			set
			{
				if (value != AxStringAlignment.None)
					Style.GetVerticalAlignment().Set(value);
			}
		}

		public ImagePosition ImageAlignment
		{
			set
			{
				if (value.IsDefined())
					Style.GetImageAlignment().Set(value);
			}
		}

		public Baseline TextBaseline
		{
			set { Style.GetBaseline().Set(value); }
		}

		public LetterCasing LetterCase
		{
			set { Style.GetLetterCase().Set(value); }
		}

		#endregion

		#region PropertyChangedHandler Members

		private void StylePropertyChanged(object sender, PropertyChangedEventArgs<PName> e)
		{
			// UpdateScope is given the flag's current value along with SetUpdating, and the scope
			// wraps both the notification and the write-back into the view.
			using (UpdateScope.Enter(SetUpdating, _isUpdating))
			{
				_propertyChanged.Execute(this, new PropertyChangedEventArgs<PName>(e.ChangedProperties));

				StyleView view = ActiveView;
				if (view != null)
					view.ApplyStyle(Style);
			}

			// Raised after the scope ends and with the original arguments. PropertyChanged instead
			// receives new arguments carrying the same ChangedProperties.
			OnStyleChanged(e);
		}

		private void View_Changed(object sender, EventArgs e)
		{
			Update();
		}

		#endregion

		#region Public methods

		public void SetCurrentView(StyleView view)
		{
			// Passing the same view does nothing, so there is no resubscription and no
			// CurrentStyleChanged event.
			if (CurrentView == view)
				return;

			if (CurrentView != null)
			{
				CurrentView.RemoveChangedHandler(View_Changed);
				CurrentView.Controller = null;
			}

			CurrentView = view;

			if (CurrentView != null)
			{
				// Pulls the view's properties into the style before subscribing to the view's
				// changes and before making this its controller.
				Update();
				CurrentView.AddChangedHandler(View_Changed);
				CurrentView.Controller = this;
			}

			OnCurrentStyleChanged();
		}

		public void Update()
		{
			// Dereferences CurrentView, so calling this when no current view is set throws
			// NullReferenceException.
			ApplyProperties(CurrentView.GetStyle().GetProperties());
			InsertLink.SetTarget(CurrentView.GetSelection());
		}

		public void ResetCurrentView(StyleView view = null)
		{
			// A null argument always resets to DefaultView. A non-null one resets only when it is
			// the current view, so releasing some other view leaves the current one alone.
			if (view == null || CurrentView == view)
				SetCurrentView(DefaultView);
		}

		public void FocusActiveView()
		{
			ActiveView.Focus();
		}

		public void ApplyProperties(IEnumerable<StyleProperty> properties)
		{
			if (!_isUpdating)
				Style.SetProperties(properties, false, false);
		}

		public void OnCurrentStyleChanged()
		{
			_currentStyleChanged.Execute(this, EventArgs.Empty);
		}

		public void OnStyleChanged(PropertyChangedEventArgs<PName> e)
		{
			_styleChanged?.Execute(this, e);
		}

		public StyleProperty GetProperty(PName name)
		{
			return Style[name];
		}

		public void SetFontFamily(string family)
		{
			Typeface typeface = Style.TypefaceForRender;
			typeface.Family = family;
			ApplyTypeface(typeface);
		}

		public void SetTypeface(Typeface typeface)
		{
			ApplyTypeface(typeface);
		}

		public void ToggleBold()
		{
			Typeface typeface = Style.Typeface;
			// A mixed (indeterminate) bold state turns bold on; otherwise the value flips.
			SetBold(typeface.IsBoldIndeterminate() || !typeface.Bold);
		}

		public void SetBold(bool bold)
		{
			Typeface typeface = Style.Typeface;
			if (!typeface.CanSetBold())
				return;

			// Merges the style's bold value into the typeface before overriding it with the
			// requested value.
			typeface.MergeBold(Style.GetBold());
			typeface.Bold = bold;
			ApplyTypeface(typeface);
		}

		public void ToggleItalic()
		{
			Typeface typeface = Style.Typeface;
			SetItalic(typeface.ItalicIndeterminate || !typeface.Italic);
		}

		public void SetItalic(bool italic)
		{
			Typeface typeface = Style.Typeface;
			if (!typeface.CanSetItalic())
				return;

			typeface.MergeItalic(Style.GetItalic());
			typeface.Italic = italic;
			ApplyTypeface(typeface);
		}

		public void ToggleUnderline()
		{
			StyleValue<bool> underline = Style.GetUnderline();
			// Written straight to the style value, so unlike typeface changes this path ignores
			// _isUpdating.
			underline.Set(underline.Indeterminate || !underline.Value);
		}

		public void SetOpacity(double opacity)
		{
			double current = 1d;
			// A missing opacity counts as 1.
			if (this[PName.OPACITY] != null)
				current = (double)this[PName.OPACITY];

			// Asking for 0 while the current opacity is 0 sets 1 instead, for example current 0
			// and requested 0 gives 1. Current 0.5 and requested 0 gives 0.
			this[PName.OPACITY] = DoubleUtil.IsZero(current, 1e-05) && DoubleUtil.IsZero(opacity, 1e-05) ? 1d : opacity;
		}

		#endregion

		#region Non public methods

		private void ApplyTypeface(Typeface typeface)
		{
			if (_isUpdating)
				return;

			using (Style.BeginUpdate())
			{
				// A clone is stored, so later changes to the caller's typeface object do not reach
				// the style. Bold and Italic are reset to IGNORE within the same update batch.
				Style.Typeface = typeface.Clone();
				Style.Bold = BoolOverride.IGNORE;
				Style.Italic = BoolOverride.IGNORE;
			}
		}

		private void SetUpdating(bool isUpdating)
		{
			_isUpdating = isUpdating;
		}

		#endregion
	}
}
