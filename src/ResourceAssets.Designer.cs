using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ResourceAssets
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager temp = new ResourceManager(EncodedStrings.GetString(-1509044176), typeof(ResourceAssets).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo value)
    {
        resourceCulture = value;
    }

    internal static string Text01()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043737), resourceCulture);
    }

    internal static string Text02()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043771), resourceCulture);
    }

    internal static string Text03()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043759), resourceCulture);
    }

    internal static string Text04()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043828), resourceCulture);
    }

    internal static string Text05()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043851), resourceCulture);
    }

    internal static string Text06()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043877), resourceCulture);
    }

    internal static string Text07()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509043911), resourceCulture);
    }

    internal static Bitmap Bitmap01()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509051964), resourceCulture);
        return (Bitmap) obj;
    }

    internal static Icon Icon01()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509043955), resourceCulture);
        return (Icon) obj;
    }

    internal static Bitmap Bitmap02()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509043940), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text08()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040404), resourceCulture);
    }

    internal static string Text09()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040397), resourceCulture);
    }

    internal static string Text10()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040424), resourceCulture);
    }

    internal static string Text11()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040476), resourceCulture);
    }

    internal static string Text12()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040496), resourceCulture);
    }

    internal static string Text13()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040550), resourceCulture);
    }

    internal static string Text14()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040612), resourceCulture);
    }

    internal static string Text15()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040151), resourceCulture);
    }

    internal static Icon Icon02()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509040186), resourceCulture);
        return (Icon) obj;
    }

    internal static string Text16()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040175), resourceCulture);
    }

    internal static string Text17()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040197), resourceCulture);
    }

    internal static string Text18()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040253), resourceCulture);
    }

    internal static Bitmap Bitmap03()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509040284), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text19()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040264), resourceCulture);
    }

    internal static string Text20()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040310), resourceCulture);
    }

    internal static string Text21()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040296), resourceCulture);
    }

    internal static string Text22()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509055453), resourceCulture);
    }

    internal static string Text23()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040342), resourceCulture);
    }

    internal static Bitmap Bitmap04()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509040373), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text24()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509060250), resourceCulture);
    }

    internal static string Text25()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040359), resourceCulture);
    }

    internal static Icon Icon03()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509040927), resourceCulture);
        return (Icon) obj;
    }

    internal static Bitmap Bitmap05()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509040909), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text26()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040985), resourceCulture);
    }

    internal static Bitmap Bitmap06()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041019), resourceCulture);
        return (Bitmap) obj;
    }

    internal static Bitmap Bitmap07()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041001), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text27()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041027), resourceCulture);
    }

    internal static string Text28()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041077), resourceCulture);
    }

    internal static string Text29()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041065), resourceCulture);
    }

    internal static string Text30()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041116), resourceCulture);
    }

    internal static string Text31()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041138), resourceCulture);
    }

    internal static string Text32()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041125), resourceCulture);
    }

    internal static string Text33()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040672), resourceCulture);
    }

    internal static string Text34()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040699), resourceCulture);
    }

    internal static string Text35()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040723), resourceCulture);
    }

    internal static string Text36()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040759), resourceCulture);
    }

    internal static string Text37()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040752), resourceCulture);
    }

    internal static string Text38()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040824), resourceCulture);
    }

    internal static string Text39()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040859), resourceCulture);
    }

    internal static string Text40()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509040895), resourceCulture);
    }

    internal static string Text41()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041438), resourceCulture);
    }

    internal static string Text42()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041444), resourceCulture);
    }

    internal static string Text43()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041483), resourceCulture);
    }

    internal static string Text44()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041519), resourceCulture);
    }

    internal static string Text45()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041551), resourceCulture);
    }

    internal static string Text46()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041583), resourceCulture);
    }

    internal static string Text47()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041659), resourceCulture);
    }

    internal static string Text48()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041184), resourceCulture);
    }

    internal static string Text49()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058701), resourceCulture);
    }

    internal static string Text50()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041205), resourceCulture);
    }

    internal static Bitmap Bitmap08()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041234), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text51()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041220), resourceCulture);
    }

    internal static string Text52()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041272), resourceCulture);
    }

    internal static Bitmap Bitmap09()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041254), resourceCulture);
        return (Bitmap) obj;
    }

    internal static string Text53()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509041304), resourceCulture);
    }

    internal static Icon Icon04()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041292), resourceCulture);
        return (Icon) obj;
    }

    internal static Icon Icon05()
    {
        object obj = GetResourceManager().GetObject(EncodedStrings.GetString(-1509041342), resourceCulture);
        return (Icon) obj;
    }
}
