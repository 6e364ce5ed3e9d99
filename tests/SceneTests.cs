/*
 * Tests scene and component helpers on small Root/Child/Leaf hierarchies built in the active
 * scene. They cover NoAlloc component lookups, parent walks, path names, path search within a
 * scene, and how ObjectUtils tells null, unassigned, destroyed and live objects apart.
 * PlatformConditionalContent is driven through reflection: the tests set its private fields,
 * invoke its non-public Awake, and then read which targets are active.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Geometric;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    public interface IMarker
    {
    }

    public class Marker : MonoBehaviour, IMarker
    {
    }

    public class Other : MonoBehaviour
    {
    }

    /// <summary>
    /// Root/Child/Leaf, with the name prefix keeping each test's roots apart in the one scene.
    /// </summary>
    static GameObject[] MakeHierarchy(string prefix)
    {
        GameObject root = new GameObject(prefix + "Root");
        GameObject child = new GameObject("Child");
        GameObject leaf = new GameObject("Leaf");
        child.transform.parent = root.transform;
        leaf.transform.SetParent(child.transform);
        return new[] { root, child, leaf };
    }

    static void SetField(object target, string name, object value)
    {
        // GetField returns null when no non-public instance field has this name, so a renamed
        // field makes this line throw.
        typeof(PlatformConditionalContent).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static bool[] AwakeOnPlatforms(RuntimePlatform[] platforms, bool activateOnListed, bool defaultState)
    {
        GameObject[] targets = { new GameObject("A"), new GameObject("B") };
        // B starts inactive so a case can show Awake switching it on; A starts active so a case
        // can show it switched off.
        targets[1].SetActive(false);
        PlatformConditionalContent content = new GameObject("Content").AddComponent<PlatformConditionalContent>();
        SetField(content, "_platforms", platforms);
        SetField(content, "_activateOnListed", activateOnListed);
        SetField(content, "_defaultState", defaultState);
        SetField(content, "_targets", targets);
        typeof(PlatformConditionalContent).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, null);
        return new[] { targets[0].activeSelf, targets[1].activeSelf };
    }

    [Fact]
    public void PlatformConditionalContent_SetsTargetsByPlatformOnAwake()
    {
        RuntimePlatform here = Application.platform;
        // Picks a platform that is always different from the current one.
        RuntimePlatform other = here == RuntimePlatform.OSXPlayer ? RuntimePlatform.LinuxPlayer : RuntimePlatform.OSXPlayer;
        // Cases as expected here: the current platform listed with activateOnListed true turns
        // both targets on. Listed with activateOnListed false turns both off. Only another
        // platform listed, with activateOnListed false and defaultState true, leaves both on.
        Assert.Equal(new[] { true, true }, AwakeOnPlatforms(new[] { other, here }, true, false));
        Assert.Equal(new[] { false, false }, AwakeOnPlatforms(new[] { here }, false, true));
        Assert.Equal(new[] { true, true }, AwakeOnPlatforms(new[] { other }, false, true));
    }

    [Fact]
    public void ComponentLookups_FindTheNearestMatch()
    {
        GameObject[] h = MakeHierarchy("Lookup");
        Marker rootMarker = h[0].AddComponent<Marker>();
        Marker leafMarker = h[2].AddComponent<Marker>();
        h[1].AddComponent<Other>();

        Assert.Same(rootMarker, h[0].GetComponentNoAlloc<Marker>());
        // The plain lookup checks only the object itself; Child carries Other, not Marker.
        Assert.Null(h[1].GetComponentNoAlloc<Marker>());
        Assert.Same(leafMarker, h[1].GetComponentInChildrenNoAlloc<Marker>());
        Assert.Same(leafMarker, h[2].transform.GetComponentNoAlloc<Marker>());
        // The parent walk starts at the object itself: from Child it reaches Root's marker, while
        // from Leaf it stops at Leaf's own marker.
        Assert.Same(rootMarker, ComponentHelper<Marker>.GetComponentInParentsNoAlloc(h[1]));
        Assert.Same(leafMarker, ComponentHelper<Marker>.GetComponentInParentsNoAlloc(h[2]));
        Assert.Null(ComponentHelper<Marker>.GetComponentInParentsNoAlloc(new GameObject("Lonely")));
        Assert.Same(rootMarker, h[0].GetComponentWithInterface<IMarker>());
        Assert.Null(h[1].GetComponentWithInterface<IMarker>());
        Assert.Same(rootMarker, h[1].GetComponentWithInterfaceInParents<IMarker>());

        // The first call destroys Leaf's Marker and returns true; the second finds none and
        // returns false.
        Assert.True(h[1].DestroyComponentInChildren<Marker>());
        Assert.True(ObjectUtils.IsDestroyed(leafMarker));
        Assert.False(h[1].DestroyComponentInChildren<Marker>());
    }

    [Fact]
    public void FullPathNames_WalkUpTheParents()
    {
        GameObject[] h = MakeHierarchy("Path");
        // GetFullPathName has no leading slash, while ObjectUtils.FullPathName adds one and
        // returns "null" for null.
        Assert.Equal("PathRoot/Child/Leaf", h[2].GetFullPathName());
        Assert.Equal("PathRoot/Child", h[1].transform.GetFullPathName());
        Assert.Equal("/PathRoot/Child/Leaf", ObjectUtils.FullPathName(h[2]));
        Assert.Equal("null", ObjectUtils.FullPathName(null));
    }

    [Fact]
    public void SceneFindObject_FollowsThePathFromARoot()
    {
        GameObject[] h = MakeHierarchy("Find");
        Scene scene = SceneManager.GetActiveScene();
        Assert.Same(h[2].transform, scene.FindObject("FindRoot/Child/Leaf"));
        Assert.Same(h[0].transform, scene.FindObject("FindRoot"));
        // The path must name every level from a root, so skipping Child finds nothing.
        Assert.Null(scene.FindObject("FindRoot/Leaf"));
        Assert.Null(scene.FindObject("NoSuchRoot/Child"));
    }

    [Fact]
    public void ObjectUtils_TellsNullUnassignedDestroyedAndLiveApart()
    {
        GameObject[] h = MakeHierarchy("Info");
        Other live = h[1].AddComponent<Other>();
        Other destroyed = h[2].AddComponent<Other>();
        Object.Destroy(destroyed);
        // GetUninitializedObject builds a GameObject whose constructor never ran; ObjectUtils
        // reports such an object as an unassigned serialized field.
        GameObject unassigned = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
        int id = live.GetInstanceID();

        Assert.Equal("null", ObjectUtils.ObjectInfo(null));
        Assert.Equal("unassigned serialized field", ObjectUtils.ObjectInfo(unassigned));
        // The ID is printed as eight upper-case hex digits, while the field form on the next lines
        // uses decimal.
        Assert.Equal($"Other 'Other' ID:{destroyed.GetInstanceID():X08} destroyed!", ObjectUtils.ObjectInfo(destroyed));
        Assert.Equal($"Other 'Child' ID:{id:X08}", ObjectUtils.ObjectInfo(live));
        Assert.Equal($"field 'Child' (type Other) (ID:{id})", ObjectUtils.ObjectInfo("field", live));
        Assert.Equal("unassigned serialized field", ObjectUtils.ObjectName(unassigned));
        Assert.Equal("'Child'", ObjectUtils.ObjectName(live));
        Assert.Equal($"'Child' (type Other) (ID:{id})", ObjectUtils.ComponentInfo(live));
        Assert.EndsWith("destroyed!", ObjectUtils.ComponentInfo(destroyed));
        Assert.Equal("GameObject array: Empty.", ObjectUtils.ObjectArrayInfo(new GameObject[0]));
        Assert.Equal("GameObject array: [Child]", ObjectUtils.ObjectArrayInfo(new[] { h[1] }));
        Assert.Equal("GameObject array: [InfoRoot, Child]", ObjectUtils.ObjectArrayInfo(new[] { h[0], h[1] }));

        // The columns of these four rows are always null, unassigned, destroyed and live. Only a
        // real null is IsNull; IsDestroyed covers unassigned and destroyed objects; HasObjectValue
        // is true for destroyed and live objects.
        Assert.Equal(new[] { true, false, false, false }, new[] { ObjectUtils.IsNull(null), ObjectUtils.IsNull(unassigned), ObjectUtils.IsNull(destroyed), ObjectUtils.IsNull(live) });
        Assert.Equal(new[] { false, true, true, false }, new[] { ObjectUtils.IsDestroyed(null), ObjectUtils.IsDestroyed(unassigned), ObjectUtils.IsDestroyed(destroyed), ObjectUtils.IsDestroyed(live) });
        Assert.Equal(new[] { false, true, false, false }, new[] { ObjectUtils.IsUnassignedField(null), ObjectUtils.IsUnassignedField(unassigned), ObjectUtils.IsUnassignedField(destroyed), ObjectUtils.IsUnassignedField(live) });
        Assert.Equal(new[] { false, false, true, true }, new[] { ObjectUtils.HasObjectValue(null), ObjectUtils.HasObjectValue(unassigned), ObjectUtils.HasObjectValue(destroyed), ObjectUtils.HasObjectValue(live) });
        // A destroyed object still counts as the same object as itself, but not as null.
        Assert.True(ObjectUtils.IsSameObject(destroyed, destroyed));
        Assert.False(ObjectUtils.IsSameObject(destroyed, null));
    }

    [Fact]
    public void ObjectUtils_FindsParentsAndTheTopComponent()
    {
        GameObject[] h = MakeHierarchy("Top");
        GameObject stranger = new GameObject("Stranger");
        Assert.True(ObjectUtils.IsChildOfAnyOf(h[2].transform, new[] { stranger, h[1] }));
        // Only ancestors count: Child is not a child of its own Leaf.
        Assert.False(ObjectUtils.IsChildOfAnyOf(h[1].transform, new[] { stranger, h[2] }));

        Assert.Null(ObjectUtils.GetTopComponentInParents<Marker>(h[2].transform));
        Marker childMarker = h[1].AddComponent<Marker>();
        Assert.Same(childMarker, ObjectUtils.GetTopComponentInParents<Marker>(h[2].transform));
        Marker rootMarker = h[0].AddComponent<Marker>();
        h[2].AddComponent<Marker>();
        // With markers on Root, Child and Leaf, the highest one, on Root, is returned.
        Assert.Same(rootMarker, ObjectUtils.GetTopComponentInParents<Marker>(h[2].transform));
    }
}
