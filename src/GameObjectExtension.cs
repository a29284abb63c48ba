using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// Returns the existing T when there is one, so repeated calls never add a second copy.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject target) where T : Component
    {
        // Tries to get a component of type T from the GameObject.
        // If it doesn't exist, adds a new component of type T.
        T existingComponent = target.GetComponent<T>();
        return existingComponent != null ? existingComponent : target.AddComponent<T>();
    }
}
