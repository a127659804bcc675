/*
 * Computes, caches and applies a style override that depends on a widget's current state.
 * ResolveState picks one state from the widget's flags in a fixed priority order, and
 * GetOverrideStyle lazily turns that state into a cached style. BeginStateScope switches the
 * override on and returns a disposable whose disposal runs EndOverride, which clears the override
 * flags and the cached style. The resolved state, cached style, AppliedState and preview flag are
 * shared fields; ResetStyleCache and RefreshState are how callers make them be recomputed.
 */
namespace fFj
{
  using System;
  using Quaratia.DocumentModel;
  using Quaratia.DocumentModel.Objects;
  using Quaratia.Platform.ObjectPersistanceContext;
  using Newtonsoft.Json;
  using YJv;
  using Overrides;
  using HxxX;
  using Quaratia.TypeDictionaryAutogen.Wrappers;
  using Wgh;
  using nxxY;
  using Sxxh;
  using ugr;
  using Lg5;
  using gxqi;
  using kmJ;

  public class WidgetStateStyleManager
  {
    private readonly oJ2 widget;
    private bool overrideActive;
    public bool UseInteractionState;
    /// <summary>
    /// Cached override style. It is null until built, for the Normal state, and after EndOverride
    /// or ResetStyleCache.
    /// </summary>
    private global::Overrides.OverridableValue<ixxc> overrideStyle;
    private IxStyleState? currentState;
    public IxStyleState? AppliedState;
    public bool IsResolvingStyle;
    private bool previewMode;

    /// <summary>
    /// The state is resolved only when unknown, and the style is built only once. A style that is
    /// already cached is returned without rechecking IsOverrideActive.
    /// </summary>
    public global::Overrides.OverridableValue<ixxc> GetOverrideStyle()
    {
      if (!this.GetCurrentState().HasValue)
      {
        this.SetCurrentState(new IxStyleState?(this.ResolveState()));
      }

      if (this.overrideStyle == null && this.IsOverrideActive())
      {
        this.overrideStyle = this.BuildStateStyle(this.GetCurrentState().Value);
      }

      return this.overrideStyle;
    }

    private void SetOverrideStyle(global::Overrides.OverridableValue<ixxc> style)
    {
      this.overrideStyle = style;
    }

    private IxStyleState? GetCurrentState()
    {
      return this.currentState;
    }

    private void SetCurrentState(IxStyleState? state)
    {
      this.currentState = state;
    }

    private bool HasNonNormalState()
    {
      IxStyleState? state = this.GetCurrentState();
      if (!state.HasValue)
      {
        return false;
      }

      return state.Value != IxStyleState.Normal;
    }

    /// <summary>
    /// Every check must pass. The check on IsResolvingStyle makes this return false while
    /// BuildStateStyle has that flag set.
    /// </summary>
    public bool IsOverrideActive()
    {
      if (!this.overrideActive)
      {
        return false;
      }

      if (this.UseInteractionState && this.IsPreviewMode())
      {
        return false;
      }

      if (!this.HasNonNormalState())
      {
        return false;
      }

      if (this.IsResolvingStyle)
      {
        return false;
      }

      return !this.widget.y00d();
    }

    public WidgetStateStyleManager(oJ2 widget)
    {
      this.widget = widget;
    }

    /// <summary>
    /// An already resolved state is kept, so it stays stale until ResetStyleCache(true) clears it.
    /// In interaction mode, AppliedState is seeded with Normal if it is unset.
    /// </summary>
    private void BeginOverride(bool useInteractionState)
    {
      this.overrideActive = true;
      this.UseInteractionState = useInteractionState;

      if (!this.GetCurrentState().HasValue)
      {
        this.SetCurrentState(new IxStyleState?(this.ResolveState()));
      }

      if (this.UseInteractionState && !this.AppliedState.HasValue)
      {
        this.AppliedState = new IxStyleState?(IxStyleState.Normal);
      }
    }

    public IDisposable BeginStateScope(RenderContext interaction)
    {
      // Interaction mode is on if either of the two context checks holds.
      this.BeginOverride(interaction.v0up() || interaction.w0uY());
      // The state to apply is the current state while an override is active, and Normal otherwise.
      IxStyleState? state = this.IsOverrideActive() ? this.GetCurrentState() : new IxStyleState?(IxStyleState.Normal);

      // Text is resynced when an override is active or the applied state differs, but AppliedState
      // is recorded only when v0up holds.
      if (this.IsOverrideActive() || this.AppliedState != state)
      {
        this.SyncTextStyle();

        if (interaction.v0up())
        {
          this.AppliedState = state;
        }
      }

      // Disposing the returned object calls EndOverride, which resets the flags set above.
      return new Disposables.DisposableAction(new Ogg(this.EndOverride), null);
    }

    private void SyncTextStyle()
    {
      // Widgets that are not TextRectObject take the u0hF path instead of attribute-string
      // syncing.
      TextRectObject textRectObject = this.widget as TextRectObject;
      if (textRectObject == null)
      {
        this.widget.u0hF(false, true);
        return;
      }

      using (Disposables.DisposableAction.Guard(new Callback<bool>(this.SetWidgetSyncFlag), this.widget.CollectInvalidation))
      {
        textRectObject.SyncAttrStringToStyle();
      }
    }

    private void EndOverride()
    {
      // This is captured before the flags are cleared, because IsOverrideActive reads
      // overrideActive.
      bool wasActive = this.IsOverrideActive();
      this.overrideActive = false;
      this.UseInteractionState = false;
      this.overrideStyle = null;

      if (wasActive)
      {
        // The rectangle is taken before the resync and passed to e0h8 afterwards.
        Qxqy invalidRect = this.widget.InvalidRect(true);
        this.SyncTextStyle();
        this.widget.e0h8(invalidRect);
      }
    }

    /// <summary>
    /// Priority is disabled, then selected, then error, then hint. For example, a widget that is
    /// both disabled and selected resolves to Disabled, or to HintDisabled if hint also holds.
    /// Error never combines with hint.
    /// </summary>
    private IxStyleState ResolveState()
    {
      if (!this.widget.S0v4())
      {
        return IxStyleState.Normal;
      }

      bool isHint = this.IsHintState();

      if (this.IsDisabledState())
      {
        return isHint ? IxStyleState.HintDisabled : IxStyleState.Disabled;
      }

      if (this.IsSelectedState())
      {
        return isHint ? IxStyleState.HintSelected : IxStyleState.Selected;
      }

      if (this.IsErrorState())
      {
        return IxStyleState.Error;
      }

      if (isHint)
      {
        return IxStyleState.Hint;
      }

      return IxStyleState.Normal;
    }

    private global::Overrides.OverridableValue<ixxc> BuildStateStyle(IxStyleState state)
    {
      // The Normal state needs no override, so null is returned.
      if (state == IxStyleState.Normal)
      {
        return null;
      }

      using (Disposables.DisposableAction.Guard(new Callback<bool>(this.SetResolvingStyle), this.IsResolvingStyle))
      {
        StyleStack<lxxp> styles = this.widget.h0Mb(state);
        ixxc style = new ixxc(zgc.vTqG<lxxp>(styles, this.widget.r00O()));
        // The head index is offset by the number of stacked styles. For example, a base head index
        // of 3 with 2 styles gives 5.
        style.SetHeadIndex(this.widget.r00O().GetHeadIndex() + styles.Count);
        return new global::Overrides.OverridableValue<ixxc>(style, true);
      }
    }

    /// <summary>
    /// Each state test first requires V0Ml for that state, then accepts either the widget's flag or
    /// the fallback method.
    /// </summary>
    private bool IsDisabledState()
    {
      if (!this.widget.V0Ml(IxStyleState.Disabled, null))
      {
        return false;
      }

      if (this.widget.Disabled)
      {
        return true;
      }

      return this.widget.E0yl();
    }

    private bool IsSelectedState()
    {
      if (!this.widget.V0Ml(IxStyleState.Selected, null))
      {
        return false;
      }

      if (this.widget.Selected)
      {
        return true;
      }

      return this.widget.V0yD();
    }

    private bool IsErrorState()
    {
      if (!this.widget.V0Ml(IxStyleState.Error, null))
      {
        return false;
      }

      if (this.widget.Error)
      {
        return true;
      }

      return this.widget.F0yd();
    }

    /// <summary>
    /// Only PlainTextObject can be in the hint state. It is true for null or empty text, and
    /// otherwise follows PlaceholderPreviewOverride.
    /// </summary>
    private bool IsHintState()
    {
      PlainTextObject plainTextObject = this.widget as PlainTextObject;
      if (plainTextObject == null)
      {
        return false;
      }

      if (!plainTextObject.V0Ml(IxStyleState.Hint, null))
      {
        return false;
      }

      if (string.IsNullOrEmpty(plainTextObject.Text))
      {
        return true;
      }

      return plainTextObject.PlaceholderPreviewOverride;
    }

    /// <summary>
    /// Passing false drops only the cached style and keeps the resolved state.
    /// </summary>
    public void ResetStyleCache(bool clearState = true)
    {
      this.SetOverrideStyle(null);

      if (clearState)
      {
        this.SetCurrentState(null);
      }
    }

    public bool IsPreviewMode()
    {
      return this.previewMode;
    }

    private void SetPreviewMode(bool value)
    {
      this.previewMode = value;
    }

    /// <summary>
    /// A refresh is forced when S0v4 holds and the state is either unknown or Amk.Normal rejects
    /// it. The method returns true if a refresh happened, otherwise whether the widget is a
    /// PlainTextObject.
    /// </summary>
    public bool UpdatePreviewMode(bool preview)
    {
      this.SetPreviewMode(preview);

      bool changed = false;
      if (this.widget.S0v4())
      {
        IxStyleState? state = this.GetCurrentState();
        if (!state.HasValue)
        {
          changed = true;
        }
        else
        {
          changed = !Amk.Normal(state.Value);
        }
      }

      if (changed)
      {
        this.RefreshState(true);
      }

      if (!changed)
      {
        return this.widget is PlainTextObject;
      }

      return true;
    }

    /// <summary>
    /// This runs when forced or when the applied state differs from the current one. It invalidates
    /// the area, begins an interaction-mode override and resyncs the text.
    /// </summary>
    public void RefreshState(bool force = false)
    {
      if (force || this.AppliedState != this.GetCurrentState())
      {
        this.widget.InvalidateArea();
        this.BeginOverride(true);
        this.SyncTextStyle();
      }
    }

    /// <summary>
    /// The guard around SyncAttrStringToStyle uses this to toggle CollectInvalidation during the
    /// sync.
    /// </summary>
    private void SetWidgetSyncFlag(bool value)
    {
      this.widget.CollectInvalidation = value;
    }

    private void SetResolvingStyle(bool value)
    {
      this.IsResolvingStyle = value;
    }
  }
}
