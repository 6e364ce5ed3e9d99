/*
 * Tests TypeUtils reflection lookups and the settings stored by each inspector attribute.
 * Inspected is a MonoBehaviour with one field or method per attribute, and DerivedInspected checks
 * inherited, private and overridden methods. Field lookups return entries with fieldInfo and
 * attribute, and method lookups return entries with methodInfo and attribute. The attribute test
 * turns one field lookup into a map from field name to attribute. Separate tests check that the
 * editor-only lookups return null or throw when running outside the editor, and that the editor
 * helpers leave a rename in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnimationCurveClamped;
using Geometric;
using UnityEngine;
using Xunit;

public class ReflectionTests
{
    class Inspected : MonoBehaviour
    {
        /// <summary>
        /// Without arguments the bounds are the unit rect (0, 0, 1, 1).
        /// </summary>
        [ClampedCurve] public float unitCurve;
        /// <summary>
        /// Two arguments become the width and height of a rect at the origin, (0, 0, 2, 5). The
        /// screen height stays at its default of -1.
        /// </summary>
        [ClampedCurve(2f, 5f)] public float cornerCurve;
        [ClampedCurve(2f, 5f, 100f)] public float cornerCurveHeight;
        /// <summary>
        /// Four arguments are the x and y minimums and maximums: (-1, 0, 3, 2) becomes Rect(-1, 0,
        /// 4, 2), since the width is 3 - (-1) = 4 and the height is 2 - 0 = 2.
        /// </summary>
        [ClampedCurve(-1f, 0f, 3f, 2f)] public float boundsCurve;
        [ClampedCurve(-1f, 0f, 3f, 2f, 50f)] public float boundsCurveHeight;
        [HelpBox("plain")] public int help;
        [HelpBox("careful", HelpBoxMessageType.Warning)] public int warning;
        [EnumFlags] public int flags;
        [EnumFlags("Fruit")] public int namedFlags;
        [RangePow(1f, 10f, 2f)] public float range;
        [VisibleIf("flags")] public int visible;
        /// <summary>
        /// This field is private, yet the attribute test finds it in the field lookup, so
        /// non-public fields are included.
        /// </summary>
        [VisibleIf("flags", 3)] private int visibleIfThree;
        [InstantiateButton("root")] public GameObject prefab;
        [EditorInfo(UniverseBehaviour.TextBoxStyle.Monospace)] public string info;
        [QuickFix] public int required;
        [QuickFix(QuickFixAttribute.FixType.Optional)] public int optional;
        [RequireInterface(typeof(IDisposable))] public UnityEngine.Object disposable;
        [RuntimeGUITexture(64, 32, "preview")] public int texture;
        [HideLabel] public int hidden;
        [ReadOnly] public int readOnly;
        /// <summary>
        /// This field is static and is still counted among the 22 attributed fields.
        /// </summary>
        [EditorValidate] public static int validated;
        [RuntimeInfo] public int shown;
        /// <summary>
        /// This is the only field without an attribute, and the lookup test checks that it is left
        /// out.
        /// </summary>
        public int plain;

        [Button("Press")] void Press() { }
        /// <summary>
        /// GetNormalMethod returns null for this static method, but the button lookup on Inspected
        /// still lists it.
        /// </summary>
        [Button] static void Reset() { }
        void Unmarked() { }
        [RuntimeValidate] public void Validate(GameObject target) { }
        [RuntimeValidate] public void ValidateOther(Component target) { }
        /// <summary>
        /// Check carries both attributes, so it appears in both the button lookup and the validator
        /// lookup.
        /// </summary>
        [Button, RuntimeValidate] public virtual void Check(GameObject target) { }
    }

    class DerivedInspected : Inspected
    {
        /// <summary>
        /// This private validator is declared only on the derived class and appears once in the
        /// validator list.
        /// </summary>
        [RuntimeValidate] void ValidateToo(GameObject target) { }
        /// <summary>
        /// For DerivedInspected, the button lookup returns only Check; the base class's private
        /// Press and static Reset are not reported for the derived type.
        /// </summary>
        public override void Check(GameObject target) { }
    }

    [Fact]
    public void TypeUtils_FindsMethodsAndAttributedMembers()
    {
        Inspected inspected = new GameObject("Inspected").AddComponent<Inspected>();
        Assert.Equal("Unmarked", TypeUtils.GetNormalMethod(inspected, "Unmarked").Name);
        Assert.Null(TypeUtils.GetNormalMethod(inspected, "Reset"));

        List<TypeUtils.FieldWithAttribute> fields = TypeUtils.GetAllFieldsWithAttribute<Attribute>(typeof(Inspected));
        // 22 is the number of fields declared with any attribute; the one unmarked field is left
        // out.
        Assert.Equal(22, fields.Count);
        Assert.DoesNotContain(fields, field => field.fieldInfo.Name == "plain");
        Assert.Equal(new[] { "help", "warning" }, TypeUtils.GetAllFieldsWithAttribute<HelpBoxAttribute>(typeof(Inspected)).Select(field => field.fieldInfo.Name));

        List<TypeUtils.MethodWithAttribute> buttons = TypeUtils.GetAllMethodsWithAttribute<ButtonAttribute>(typeof(Inspected));
        // The entries are sorted by method name, giving Check, Press and Reset; only Press has a
        // description set.
        Assert.Equal(new[] { null, "Press", null }, buttons.OrderBy(button => button.methodInfo.Name).Select(button => ((ButtonAttribute)button.attribute).description));

        Assert.Equal("Check", TypeUtils.GetAllMethodsWithAttribute<ButtonAttribute>(typeof(DerivedInspected)).Single().methodInfo.Name);
        // ValidateOther is missing because its parameter is a Component, not the GameObject passed
        // in. Check and Validate each appear twice, which matches the two classes Inspected and
        // DerivedInspected.
        List<TypeUtils.MethodWithAttribute> validators = TypeUtils.GetAllMethodsWithAttributeDerivedFromClass<Inspected, RuntimeValidateAttribute>(typeof(GameObject));
        Assert.Equal(new[] { "Check", "Check", "Validate", "Validate", "ValidateToo" }, validators.Select(validator => validator.methodInfo.Name).OrderBy(name => name));

        Assert.Equal("prefab", TypeUtils.GetMemberName<Inspected, GameObject>(x => x.prefab));
        Assert.Same(typeof(MutableString), TypeUtils.GetType("MutableString"));
        // An unknown type name throws instead of returning null.
        Assert.Throws<InvalidOperationException>(() => TypeUtils.GetType("NoSuchClass"));
    }

    [Fact]
    public void TypeUtils_FindsNoEditorOutsideTheEditor()
    {
        // Outside the editor the type lookup gives null, and the method and property lookups built
        // on it throw NullReferenceException.
        Assert.Null(TypeUtils.GetInternalEditorType("EditorGUIUtility"));
        Assert.Throws<NullReferenceException>(() => TypeUtils.GetInternalEditorMethod("EditorGUIUtility", "PingObject"));
        Assert.Throws<NullReferenceException>(() => TypeUtils.GetInternalEditorMethod("EditorGUIUtility.PingObject"));
        Assert.Throws<NullReferenceException>(() => TypeUtils.GetInternalEditorProperty("EditorGUIUtility.isProSkin"));
    }

    [Fact]
    public void Attributes_CarryTheirSettings()
    {
        Dictionary<string, Attribute> found = TypeUtils.GetAllFieldsWithAttribute<Attribute>(typeof(Inspected)).ToDictionary(field => field.fieldInfo.Name, field => field.attribute);
        // A local helper that casts the mapped attribute to the expected type, so each assertion
        // can read that type's fields.
        T Get<T>(string field) where T : Attribute => (T)found[field];

        Assert.Equal(new Rect(0f, 0f, 1f, 1f), Get<ClampedCurveAttribute>("unitCurve").boundsRect);
        Assert.Equal(new Rect(0f, 0f, 2f, 5f), Get<ClampedCurveAttribute>("cornerCurve").boundsRect);
        // Without a height argument, screenHeight is -1; the three-argument form sets it to 100.
        Assert.Equal(new[] { -1f, 100f }, new[] { Get<ClampedCurveAttribute>("cornerCurve").screenHeight, Get<ClampedCurveAttribute>("cornerCurveHeight").screenHeight });
        Assert.Equal(new Rect(-1f, 0f, 4f, 2f), Get<ClampedCurveAttribute>("boundsCurve").boundsRect);
        Assert.Equal(new Rect(-1f, 0f, 4f, 2f), Get<ClampedCurveAttribute>("boundsCurveHeight").boundsRect);
        Assert.Equal(50f, Get<ClampedCurveAttribute>("boundsCurveHeight").screenHeight);

        Assert.Equal(("plain", HelpBoxMessageType.None), (Get<HelpBoxAttribute>("help").text, Get<HelpBoxAttribute>("help").messageType));
        Assert.Equal(HelpBoxMessageType.Warning, Get<HelpBoxAttribute>("warning").messageType);
        Assert.Equal(new[] { null, "Fruit" }, new[] { Get<EnumFlagsAttribute>("flags").enumName, Get<EnumFlagsAttribute>("namedFlags").enumName });
        RangePowAttribute range = Get<RangePowAttribute>("range");
        Assert.Equal(new[] { 1f, 10f, 2f }, new[] { range.min, range.max, range.pow });
        Assert.Null(Get<VisibleIfAttribute>("visible").Value);
        // VisibleIf with a value stores the field name and value, and leaves Reverse false.
        Assert.Equal(("flags", 3, false), (Get<VisibleIfAttribute>("visibleIfThree").Field, Get<VisibleIfAttribute>("visibleIfThree").Value, Get<VisibleIfAttribute>("visibleIfThree").Reverse));
        InstantiateButtonAttribute button = Get<InstantiateButtonAttribute>("prefab");
        GameObject gameObject = new GameObject("Match");
        Assert.Equal("root", button.RootProperty);
        // Match accepts a GameObject or one of its components, such as its Transform, and rejects
        // a string or null.
        Assert.Equal(new[] { true, true, false, false }, new[] { button.Match(gameObject), button.Match(gameObject.transform), button.Match("text"), button.Match(null) });
        Assert.Equal(UniverseBehaviour.TextBoxStyle.Monospace, Get<EditorInfoAttribute>("info").style);
        Assert.Equal(new[] { QuickFixAttribute.FixType.Required, QuickFixAttribute.FixType.Optional }, new[] { Get<QuickFixAttribute>("required").fixType, Get<QuickFixAttribute>("optional").fixType });
        Assert.Same(typeof(IDisposable), Get<RequireInterfaceAttribute>("disposable").type);
        RuntimeGUITextureAttribute texture = Get<RuntimeGUITextureAttribute>("texture");
        Assert.Equal((64, 32, "preview"), (texture.width, texture.height, texture.text));
        Assert.IsType<HideLabelAttribute>(found["hidden"]);
        Assert.IsType<ReadOnlyAttribute>(found["readOnly"]);
        Assert.IsType<EditorValidateAttribute>(found["validated"]);
        Assert.IsType<RuntimeInfoAttribute>(found["shown"]);
    }

    [Fact]
    public void EditorHelpers_DoNothingOutsideTheEditor()
    {
        GameObject gameObject = new GameObject("Edited");
        // Disposing the registration ends the recorded change; outside the editor the rename stays
        // and is checked at the end.
        using (new EditorBaseUtils.RegisterChangeDisposable(gameObject, "rename"))
        {
            gameObject.name = "Renamed";
        }
        EditorStateHelper helper = gameObject.AddComponent<EditorStateHelper>();
        Assert.Same(helper, gameObject.GetComponentNoAlloc<EditorStateHelper>());
        // The type is marked to run in edit mode, which is checked by looking for the attribute.
        Assert.True(Attribute.IsDefined(typeof(EditorStateHelper), typeof(ExecuteInEditMode)));
        Assert.Equal("Renamed", gameObject.name);
    }
}
