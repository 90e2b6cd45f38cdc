/*
 * Maps entity ids to their views in two tables. The first holds one live view per id. The second
 * holds, per id, a first-in-first-out list of replacement views waiting to be swapped in. Untyped
 * getters return null when nothing is found. Typed getters log the entity's components and throw
 * ViewMapException. Hit-testing and reverse lookup use only the live table, while GetAllViews
 * merges both.
 */
using System.Collections.Generic;
using BravoNor.Editor;
using BravoNor.Engine;
using UnityEngine;
using Component = BravoNor.Engine.Component;

namespace BravoNor.Game
{
  public class EntityViewMapper
  {
    [Inject] public ChannelLogger Logger { private get; set; }
    [Inject] public EntityModel EntityModel { private get; set; }

    /// <summary>
    /// One live view per entity id.
    /// </summary>
    private readonly Dictionary<int, ViewObject> ViewMap = new Dictionary<int, ViewObject>();
    /// <summary>
    /// Replacement views per entity. A key exists only while its list is non-empty.
    /// </summary>
    private readonly Dictionary<int, List<ViewObject>> ViewMapToReplace = new Dictionary<int, List<ViewObject>>();

    /// <summary>
    /// Returns null for an unmapped id instead of throwing.
    /// </summary>
    public ViewObject GetViewObject(int entityId)
    {
      ViewObject viewObject;
      ViewMap.TryGetValue(entityId, out viewObject);
      return viewObject;
    }

    /// <summary>
    /// Also throws when a view exists but is not of type T.
    /// </summary>
    public T GetViewObject<T>(int entityId) where T : class
    {
      var view = GetViewObject(entityId) as T;
      if (view == null)
      {
        LogEntityDetails(entityId);
        throw new ViewMapException("View not mapped to " + typeof(T) + " for entity " + entityId);
      }
      return view;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate id, so an existing mapping must be removed before a new
    /// view is added.
    /// </summary>
    public void AddViewObject(int entityId, ViewObject viewObject)
    {
      ViewMap.Add(entityId, viewObject);
    }

    /// <summary>
    /// Removing an unmapped id does nothing.
    /// </summary>
    public void RemoveViewObject(int viewId)
    {
      ViewMap.Remove(viewId);
    }

    /// <summary>
    /// Appends to the entity's queue, creating the list on first use.
    /// </summary>
    public void AddReplacementViewObject(int entityId, ViewObject viewObject)
    {
      if (!ViewMapToReplace.ContainsKey(entityId))
      {
        ViewMapToReplace[entityId] = new List<ViewObject>();
      }

      ViewMapToReplace[entityId].Add(viewObject);
    }

    public T GetToReplaceViewObject<T>(int entityId) where T : class
    {
      var view = GetToReplaceViewObject(entityId) as T;
      if (view == null)
      {
        LogEntityDetails(entityId);
        throw new ViewMapException("View not mapped to " + typeof(T) + " for entity " + entityId);
      }
      return view;
    }

    /// <summary>
    /// These are views that are just to be put into place for the effect functions
    /// which will then handle the transformation or swap. The queue of views for a
    /// given entity will have been created through a compilation of records that had
    /// occurred before cleanup. So when the cleanup results in a swap or a transformation,
    /// the view will already have been created and added to this map.
    /// </summary>
    public ViewObject GetToReplaceViewObject(int entityId)
    {
      // Peeks at the oldest queued view without removing it. For example, adding A then B for
      // entity 5 returns A. After one RemoveToReplaceViewObject it returns B, and after a second
      // the key is gone and null is returned.
      List<ViewObject> viewList;
      ViewMapToReplace.TryGetValue(entityId, out viewList);
      if (viewList != null)
      {
        return viewList[0];
      }
      return null;
    }

    /// <summary>
    /// Drops the oldest queued view and deletes the key once the list empties. A missing entry is
    /// only logged.
    /// </summary>
    public void RemoveToReplaceViewObject(int viewId)
    {
      List<ViewObject> viewList;
      ViewMapToReplace.TryGetValue(viewId, out viewList);
      if (viewList != null)
      {
        viewList.RemoveAt(0);
        if (viewList.Count == 0)
        {
          ViewMapToReplace.Remove(viewId);
        }
      }
      else
      {
        Logger.LogDebug("GAME", "Removing replacement view that doesn't exist for entity" + viewId);
      }
    }

    /// <summary>
    /// The log holds only the header line when the entity model has no entity for the id.
    /// </summary>
    private void LogEntityDetails(int entityId)
    {
      string logText = "Entity " + entityId + ":\n";
      Entity entity = EntityModel.GetEntityById(entityId);
      if (entity != null)
      {
        PoolableList<Component> components = entity.GetComponents<Component>();
        foreach (Component component in components)
        {
          logText += component + "\n";
        }
      }
      Logger.LogDebug("GAME", logText);
    }

    /// <summary>
    /// Builds a new list each call: live views first, then every queued replacement.
    /// </summary>
    public List<ViewObject> GetAllViews()
    {
      var viewList = new List<ViewObject>();
      viewList.AddRange(ViewMap.Values);
      foreach (var nestedViewlist in ViewMapToReplace.Values)
      {
        viewList.AddRange(nestedViewlist);
      }
      return viewList;
    }

    /// <summary>
    /// Hit-tests only live views, so queued replacements never appear. Results follow dictionary
    /// enumeration order.
    /// </summary>
    public List<int> GetViewIdsUnderPoint(Vector2 point)
    {
      var viewIds = new List<int>();
      foreach (var viewPair in ViewMap)
      {
        if (viewPair.Value.Overlaps(point))
        {
          viewIds.Add(viewPair.Key);
        }
      }
      return viewIds;
    }

    /// <summary>
    /// Linear scan over live views. Returns -1 when the view is not mapped there.
    /// </summary>
    public int GetViewId(ViewObject view)
    {
      foreach (var viewPair in ViewMap)
      {
        if (viewPair.Value == view)
        {
          return viewPair.Key;
        }
      }
      return -1;
    }

  }
}
