/*
 * Base class for a screen whose life is driven by a state machine that advances one step per
 * update call. add or reinclusion sets startShow, and later updates run a timed show transition up
 * to show. exitScreen starts a timed hide transition that ends in hide, after which the next
 * update asks the manager to remove the screen. initialized must supply the manager before
 * exitScreen does anything. Subclasses react through the protected hooks while the public methods
 * keep the state consistent.
 */
using System;
using Microsoft.Xna.Framework;

namespace Obbelia.SystemProgram
{
	public abstract class AScreen
	{
		public delegate void eventExitScreen();
		/// <summary>
		/// exitScreen raises this at most once per cycle, because mExitScreen blocks repeats until
		/// add, reinclusion or remove clears it.
		/// </summary>
		public event eventExitScreen signal_exitScreen;
	    /// <summary>
	    /// startShow and startHide each last one update and fire their transition hook; the two
	    /// transition states advance mTransition; show and hide are resting states.
	    /// </summary>
	    protected enum EScreenState
	    {
	        startShow,
	        transitionShow,
	        show,
	        startHide,
	        transitionHide,
	        hide
	    }

	    /// <summary>
	    /// Stays true until the first remove; initialized sets it true again only on its first
	    /// call.
	    /// </summary>
	    private bool mFirstShow = true;
	    private AScreenManager mScreenManager;
	    private bool mInitialized;
	    /// <summary>
	    /// Set by exitScreen, so that once the hide transition finishes the hide state removes the
	    /// screen through the manager.
	    /// </summary>
	    private bool mClose;
	    private bool mActive;
	    private bool mPopup;
	    private EScreenState mState = EScreenState.hide;
	    private bool mExitScreen;
	    private TimeSpan mTimeShowing = TimeSpan.Zero;
	    private TimeSpan mTimeHiding = TimeSpan.Zero;
	    /// <summary>
	    /// Progress from 0 (hidden) to 1 (fully shown), moved by updateTransition and reset to 0
	    /// only by remove.
	    /// </summary>
	    private double mTransition;
	    private GUI.AWidget mCentralWidget;

	    /// <summary>
	    /// A newly added screen reports not visible until its first update moves it from startShow
	    /// to transitionShow.
	    /// </summary>
	    public bool isVisible() { return mState != EScreenState.hide && mState != EScreenState.startShow; }
	    public bool isShow() { return mState == EScreenState.show; }
	    public bool isActive() { return mActive; }
	    public bool isFirstShow() { return mFirstShow; }

	    public bool isPopup() { return mPopup; }
	    protected void setPopup(bool enabled) { mPopup = enabled; }
	    
	    public AScreenManager screenManager
	    {
	        get { return mScreenManager; }
	    }

	    /// <summary>
	    /// The manager reference is replaced on every call, but onInitialized runs only on the
	    /// first call.
	    /// </summary>
	    public void initialized(AScreenManager manager)
	    {
	        mScreenManager = manager;
	        if (mInitialized == false)
	        {
	            mInitialized = true;
	            mFirstShow = true;
	            onInitialized();
	        }
	    }

	    /// <summary>
	    /// вызывается после ScreenManager.initialized
	    /// когда необходимо
	    /// </summary>
	    protected virtual void onInitialized() { }

	    public TimeSpan timeShowing
	    {
	        get { return mTimeShowing; }
	        set { mTimeShowing = value; }
	    }

	    public TimeSpan timeHiding
	    {
	        get { return mTimeHiding; }
	        set { mTimeHiding = value; }
	    }

	    public float transition
	    {
	        get { return (float)mTransition; }
	    }

	    public bool isTransition()
	    {
	        return mState == EScreenState.transitionHide || mState == EScreenState.transitionShow;
	    }

	    /// <summary>
	    /// Does not reset mTransition, so the show transition starts from whatever progress
	    /// remains; only remove sets it back to 0.
	    /// </summary>
	    public void add()
	    {
	        mClose = false;
	        mExitScreen = false;
	        mState = EScreenState.startShow;
	        onAdd();
	    }

	    protected virtual void onAdd() { }

	    /// <summary>
	    /// Makes the same state reset as add but fires onReinclusion instead of onAdd.
	    /// </summary>
	    public void reinclusion()
	    {
	        mClose = false;
	        mExitScreen = false;
	        mState = EScreenState.startShow;
	        onReinclusion();
	    }

	    protected virtual void onReinclusion() { }

	    public void remove()
	    {
	        mExitScreen = false;
	        mClose = false;
	        mState = EScreenState.hide;
	        mTransition = 0;
	        mFirstShow = false;
			onRemove();
	    }

	    protected virtual void onRemove() { }

	    /// <summary>
	    /// Makes exactly one state step per call; startShow and startHide each use up a whole
	    /// update without advancing the transition.
	    /// </summary>
	    public void update(TimeSpan gameTime)
	    {
	        switch (mState)
	        {
	            case EScreenState.show:
	                onUpdate(gameTime);
	                break;

	            case EScreenState.startShow:
	                mState = EScreenState.transitionShow;              
	                onTransitionShow();
	                break;

	            case EScreenState.transitionShow:
	                // When the show transition completes, the state becomes show and onShow runs
	                // in this same update, so onUpdate first runs on the next call.
	                if (updateTransition(gameTime, mTimeShowing, 1) == false)
	                {
	                    mState = EScreenState.show;
	                    onShow();
	                }
	                break;

	            case EScreenState.startHide:
	                mState = EScreenState.transitionHide;
	                onTransitionHide();
	                break;

	            case EScreenState.transitionHide:
	                if (updateTransition(gameTime, mTimeHiding, -1) == false)
	                {
	                    mState = EScreenState.hide;
	                    onHide();
	                }
	                break;

	            case EScreenState.hide:
	                // Only exitScreen sets mClose, so a screen that simply finished hiding is not
	                // removed here.
	                if (mClose)
	                	screenManager.removeScreen(this);
	                break;
	        }
	    }

	    /// <summary>
	    /// Вызывается когда показывается экран
	    /// </summary>
	    protected virtual void onUpdate(TimeSpan gameTime) { }

	    /// <summary>
	    /// Returns false once progress reaches the end for its direction and clamps it to exactly 0
	    /// or 1. Example: 16 ms frames with a 200 ms showing time add 0.08 per call, so from 0 the
	    /// progress reaches 1 on the 13th call (1.04, clamped). A zero time moves the whole way in
	    /// one call, which also avoids dividing by zero.
	    /// </summary>
	    private bool updateTransition(TimeSpan gameTime, TimeSpan time, int direction)
	    {
	        double trasitionDelta;

	        if (time == TimeSpan.Zero)
	            trasitionDelta = 1;
	        else
	            trasitionDelta = gameTime.TotalMilliseconds / time.TotalMilliseconds;

	        mTransition += trasitionDelta * direction;

	        if (direction<0 && mTransition <= 0)
	        {
	            mTransition = 0;
	            return false;
	        }

	        if (direction>0 && mTransition >= 1)
	        {
	            mTransition = 1;
	            return false;
	        }

	        return true;
	    }

	    /// <summary>
	    /// Обработка управления для экрана
	    /// </summary>
	    public virtual void onHandleInput(Obbelia.SystemProgram.Devices.AInputDevice input) { }
	    
	    /// <summary>
	    /// выерематся в зависимости  от того, какой экран находиися в фокусе
	    /// </summary>
	    public virtual void onDraw(ASpriteBatch spriteBatch) { }

	    /// <summary>
	    /// Выход с экрана
	    /// </summary>
	    public void exitScreen()
	    {
	    	// Does nothing until initialized has supplied a manager.
	    	if (mScreenManager==null) return;
	    	
	        if (signal_exitScreen != null && mExitScreen==false)
	        {
	        	mExitScreen=true;
	        	signal_exitScreen();
	        }
			
	        // A screen that is already hidden is removed at once; otherwise it is flagged to close
	        // and starts hiding, and update removes it after the hide transition ends.
	        if (mState == EScreenState.hide)
	        	screenManager.removeScreen(this);
	        else
	        {
	            mClose=true;
	            mState = EScreenState.startHide;
	        }
	    }
	    /// <summary>
	    /// Метод вызывается,когда screen получил управление
	    /// </summary>
	    /// <param name="focus">screen открытый перед этим</param>
	    public void focusActivation(AScreen focus)
	    {
	    	// mActive is set before the hook runs, and focusDeactivation clears it only after its
	    	// hook, so isActive is true inside both hooks.
	    	mActive=true;
	        onFocusActivation(focus);
	    }
	    
	    protected virtual void onFocusActivation(AScreen focus)
	    {
	    	
	    }
	    /// <summary>
	    /// Метод вызывается, когда screen теряет фокус
	    /// </summary>
	    /// <param name="focus">screen,который становится активным</param>
	    public void focusDeactivation(AScreen focus)
	    {
	        onFocusDeactivation(focus);	
	        mActive=false;
	    }
	    
	    /// <summary>
	    /// Вызывается когда screen теряет фокус
	    /// </summary>
	    /// <param name="focus">screen,который теперь является активным</param>
	    protected virtual void onFocusDeactivation(AScreen focus) { }
	    protected virtual void onTransitionShow() { }
	    protected virtual void onShow() { }

	    protected virtual void onTransitionHide() { }
	    protected virtual void onHide() { }

	    public GUI.AWidget centralWidget { get { return mCentralWidget; } }

	    /// <summary>
	    /// Returns the widget it was given, so the call can be used inline.
	    /// </summary>
	    public GUI.AWidget setCentralWidget(GUI.AWidget widget)
	    {
	        mCentralWidget = widget;
	        return mCentralWidget;
	    }
	    
	    public virtual void onResetGraphics() { }
	}
}
