using System;
using System.Reflection;
using UnityEngine;

public static class GameObjectExtension {

  public static T AddComponent<T>(this GameObject go, T toAdd) where T : Component
  {
    // Returns null when toAdd's runtime type is not exactly T, because GetCopyOf rejects any type
    // mismatch.
    return go.AddComponent<T>().GetCopyOf(toAdd) as T;
  }

  public static T GetCopyOf<T>(this Component comp, T other) where T : Component
  {

    Type type = comp.GetType();
    // Compares exact runtime types, so a subclass instance never matches its base type.
    if (type != other.GetType()) return null; // type mis-match
    // DeclaredOnly limits the copy to members declared on this type; anything inherited from base
    // classes keeps the new component's values.
    BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Default | BindingFlags.DeclaredOnly;

    PropertyInfo[] pinfos = type.GetProperties(flags);

    foreach (var pinfo in pinfos)
    {
        if (pinfo.CanWrite)
        {
            try
            {
                // Any exception from a getter or setter is swallowed, so that property keeps its
                // current value.
                pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
            }
            catch
            {

            } // In case of NotImplementedException being thrown. For some reason specifying that exception didn't seem to catch it, so I didn't catch anything specific.
        }
    }

    // Fields are copied after properties, so a field value overwrites whatever a property setter
    // stored there.
    FieldInfo[] finfos = type.GetFields(flags);

    foreach (var finfo in finfos)
    {
      // Unlike properties, field copies are not wrapped in try, so an exception here propagates to
      // the caller.
      finfo.SetValue(comp, finfo.GetValue(other));
    }
    return comp as T;
  }
}
