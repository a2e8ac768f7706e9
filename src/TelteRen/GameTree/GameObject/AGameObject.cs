/*
 * Base for objects placed on a world map. It keeps the owning map, a cell, a position derived from
 * that cell through the map's camera, and a deleted flag. push_map attaches the object to a map
 * and pop_map detaches it, and each hands the actual work to overridable onAddMap and onRemoveMap.
 * renderOnce and renderAddiveOnce let a subclass's draw run at most once per frame, even when the
 * object is reached more than once, with separate counters for the normal and additive passes.
 */
using System;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.GameObject
{
  public class AGameObject: ABaseObject
  {
    protected TelteRen.GameTree.Maps.AWorldMap mMap;

    /// <summary>
    /// Mark that the object is to be removed; set by deleted() and by the default onRemoveMap.
    /// </summary>
    private bool mDeleted;

    private int mRenderFrame;
    private int mRenderAddiveFrame;

    /// <summary>
    /// Starts as pointExt.empty(), whereas onDeleted and onRemoveMap reset it to Point.Zero.
    /// </summary>
    protected Point mPositionCell = Obbelia.pointExt.empty();
    protected Vector2 mPosition = Vector2.Zero;

    protected Color mBaseColor = Color.White;

    public AGameObject()
    {
    }
  
    protected override bool onSaveData(IStream stream)
    {
      return base.onSaveData(stream);
    }

    protected override bool onRestoreData(IStream stream)
    {
      return base.onRestoreData(stream);
    }

    public bool isDeleted()
    {
      return mDeleted;
    }

    public void deleted()
    {
      mDeleted = true;
    }

    protected void cancelDeleted()
    {
      // The deletion mark is only cleared while the object still holds a map.
      if (mMap != null) mDeleted = false;
    }

    public virtual void onDeleted()
    {
      mMap = null;

      mPosition = Vector2.Zero;
      mPositionCell = Point.Zero;
    }

    public Vector2 position
    {
      get { return mPosition; }
    }

    public Point positionCell
    {
      get { return mPositionCell; }
    }

    public AWorldMap map
    {
      get { return mMap; }
    }

    public virtual void onUpdate(TimeSpan gameTime)
    {
    }

    public virtual void onUpdateSlow(TimeSpan gameTime)
    {
    }

    public bool renderOnce(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
    {
      int frame = spriteBatch.tickFrame;
      // Compares the batch's frame counter with the last frame drawn, so repeated calls in the
      // same frame return false without drawing.
      if (frame != mRenderFrame)
      {
        mRenderFrame = frame;
        onRender(spriteBatch, camera, depth);
        return true;
      }
      return false;
    }

    protected virtual void onRender(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
    {
    }

    public virtual void onRenderTo(ASpriteBatch spriteBatch, Vector2 ptScreen, Color color, float angle, float baseScale, float depth)
    {
    }

    public bool renderAddiveOnce(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
    {
      int frame = spriteBatch.tickFrame;
      // Has its own counter, so the additive pass is not blocked by a normal draw in the same
      // frame.
      if (frame != mRenderAddiveFrame)
      {
        mRenderAddiveFrame = frame;
        onRenderAddive(spriteBatch, camera, depth);
        return true;
      }
      return false;
    }

    protected virtual void onRenderAddive(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
    {
    }

    public Color baseColor
    {
      get { return mBaseColor; }
    }

    public bool push_map(TelteRen.GameTree.Maps.AWorldMap map, Point ptCell)
    {
      // An object already on a map is refused; it must be popped first.
      if (mMap != null) return false;

      // mMap is set before onAddMap, because onAddMap converts the cell through mMap.camera.
      mMap = map;

      return onAddMap(ptCell);
    }

    public bool pop_map(ABoard map)
    {
      if (mMap == null) return false;

      if (mMap != map)
      {
        // Popping from a map other than the one the object is on throws instead of detaching.
        throw new System.ArgumentException("!!!!Карты несовподают", "original");
      }

      return onRemoveMap();
    }

    public override void onMoveToHome()
    {
      base.onMoveToHome();
      // Requires a map; recomputes the position from the stored cell, for example after the camera
      // has been resized.
      mPosition = mMap.camera.cellToPosition(mPositionCell);
    }

    protected virtual bool onAddMap(Point ptCell)
    {
      mPositionCell = ptCell;
      mPosition = mMap.camera.cellToPosition(ptCell);
      return true;
    }

    protected virtual bool onRemoveMap()
    {
      mMap = null;

      mPosition = Vector2.Zero;
      mPositionCell = Point.Zero;

      // The default removal is immediate: it detaches the object, resets its position and marks it
      // deleted in one call.
      deleted();

      return true;
    }
  }
}
