using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class TextResources
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager temp = new ResourceManager(EncodedStrings.GetString(-1509053427), typeof(TextResources).Assembly);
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
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509052939), resourceCulture);
    }

    internal static string Text02()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509052961), resourceCulture);
    }

    internal static string Text03()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053023), resourceCulture);
    }

    internal static string Text04()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053049), resourceCulture);
    }

    internal static string Text05()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053080), resourceCulture);
    }

    internal static string Text06()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053070), resourceCulture);
    }

    internal static string Text07()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053100), resourceCulture);
    }

    internal static string Text08()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053126), resourceCulture);
    }

    internal static string Text09()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053153), resourceCulture);
    }

    internal static string Text10()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053708), resourceCulture);
    }

    internal static string Text11()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053729), resourceCulture);
    }

    internal static string Text12()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053786), resourceCulture);
    }

    internal static string Text13()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053819), resourceCulture);
    }

    internal static string Text14()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053841), resourceCulture);
    }

    internal static string Text15()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053918), resourceCulture);
    }

    internal static string Text16()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053471), resourceCulture);
    }

    internal static string Text17()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053493), resourceCulture);
    }

    internal static string Text18()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053523), resourceCulture);
    }

    internal static string Text19()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053517), resourceCulture);
    }

    internal static string Text20()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053548), resourceCulture);
    }

    internal static string Text21()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053569), resourceCulture);
    }

    internal static string Text22()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053630), resourceCulture);
    }

    internal static string Text23()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053660), resourceCulture);
    }

    internal static string Text24()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053686), resourceCulture);
    }

    internal static string Text25()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054227), resourceCulture);
    }

    internal static string Text26()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054224), resourceCulture);
    }

    internal static string Text27()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054246), resourceCulture);
    }

    internal static string Text28()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054276), resourceCulture);
    }

    internal static string Text29()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054330), resourceCulture);
    }

    internal static string Text30()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054364), resourceCulture);
    }

    internal static string Text31()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054391), resourceCulture);
    }

    internal static string Text32()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054381), resourceCulture);
    }

    internal static string Text33()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054411), resourceCulture);
    }

    internal static string Text34()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054437), resourceCulture);
    }

    internal static string Text35()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509053956), resourceCulture);
    }

    internal static string Text36()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054015), resourceCulture);
    }

    internal static string Text37()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054041), resourceCulture);
    }

    internal static string Text38()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054072), resourceCulture);
    }

    internal static string Text39()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054103), resourceCulture);
    }

    internal static string Text40()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054131), resourceCulture);
    }

    internal static string Text41()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054119), resourceCulture);
    }

    internal static string Text42()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054173), resourceCulture);
    }

    internal static string Text43()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509054180), resourceCulture);
    }

    internal static string Text44()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058821), resourceCulture);
    }

    internal static string Text45()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058864), resourceCulture);
    }

    internal static string Text46()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058935), resourceCulture);
    }

    internal static string Text47()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058962), resourceCulture);
    }

    internal static string Text48()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058958), resourceCulture);
    }

    internal static string Text49()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058990), resourceCulture);
    }

    internal static string Text50()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509059060), resourceCulture);
    }

    internal static string Text51()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509059051), resourceCulture);
    }

    internal static string Text52()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058565), resourceCulture);
    }

    internal static string Text53()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058597), resourceCulture);
    }

    internal static string Text54()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058627), resourceCulture);
    }

    internal static string Text55()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058680), resourceCulture);
    }

    internal static string Text56()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058671), resourceCulture);
    }

    internal static string Text57()
    {
        return GetResourceManager().GetString(EncodedStrings.GetString(-1509058701), resourceCulture);
    }
}
