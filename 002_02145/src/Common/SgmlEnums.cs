/*
 * Declares the enumerations this namespace shares for attribute presence and type, case folding,
 * declared content, group type, literal type and occurrence, plus an assembly-only State enum. No
 * member has an explicit value, so members count up from zero and the first member of each enum is
 * its default value.
 */
namespace Common
{
    public enum AttributePresence
    {
        Default,
        Fixed,
        Required,
        Implied
    }

    public enum AttributeType
    {
        Default,
        CDATA,
        ENTITY,
        ENTITIES,
        ID,
        IDREF,
        IDREFS,
        NAME,
        NAMES,
        NMTOKEN,
        NMTOKENS,
        NUMBER,
        NUMBERS,
        NUTOKEN,
        NUTOKENS,
        NOTATION,
        ENUMERATION
    }

    public enum CaseFolding
    {
        None,
        ToUpper,
        ToLower
    }

    public enum DeclaredContent
    {
        Default,
        CDATA,
        RCDATA,
        EMPTY
    }

    public enum GroupType
    {
        None,
        And,
        Or,
        Sequence
    }

    public enum LiteralType
    {
        CDATA,
        SDATA,
        PI
    }

    public enum Occurrence
    {
        Required,
        Optional,
        ZeroOrMore,
        OneOrMore
    }

    /// <summary>
    /// State is internal, unlike the other enums, so it cannot appear in any public signature.
    /// </summary>
    internal enum State
    {
        Initial,
        Markup,
        EndTag,
        Attr,
        AttrValue,
        Text,
        PartialTag,
        AutoClose,
        CData,
        PartialText,
        PseudoStartTag,
        Eof
    }
}
