/*
 * Base for map objects: a set of virtual hooks for busy state, growth, use and selection. Each
 * hook answers false, none, or does nothing until a subclass overrides it. Saving and restoring
 * defer to the base data member.
 */
using System.Collections.Generic;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree.GameObject
{
  public class ABaseObject: IMemberData
  {
    public ABaseObject()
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
    
    /// <summary>
    /// Subclasses recompute their position from stored state here; ASessionGame.resize calls this
    /// hook for every object on the map.
    /// </summary>
    public virtual void onMoveToHome()
    {
    }

    public virtual bool onIsBusy()
    {
      return false;
    }

    public virtual bool onIsAvailableGrowrh()
    {
      return false;
    }

    public bool isGrowrh(Point ptCell)
    {
      // True for any growth type other than none.
      return onIsGrowrh(ptCell) != ETypeGrowrh.none;
    }

    public virtual ETypeGrowrh onIsGrowrh(Point ptCell)
    {
      return ETypeGrowrh.none;
    }

    // outGrowrhCompleted! сюда добаляются полные растения, при слиянии старых растений
    public virtual bool onGrowrh(Point ptCell, List<Point> outGrowrhCompleted)
    {
      return false;
    }

    public virtual bool onIsUse()
    {
      return false;
    }

    public virtual void onUse()
    {
    }

    public virtual void onSelected(bool select)
    {
    }

    public virtual bool onIsSelected()
    {
      return false;
    }
  }
}
