using System;

namespace TelraRix.Definition
{
    /// <summary>
    /// LanguagePack object holds information to pack definitions from. These are actual Definitions as a result of the tremendous overhere with xml serialization.
    /// </summary>
    [Serializable()]
    public class LanguagePack : DefinitionBase
    {
    }

    /// <summary>
    /// An LayoutScheme object hodls information to pack definitions from. These are actual Defintions as a result of the tremendous overhead with xml serialization.
    /// </summary>
    [Serializable()]
    public class LayoutScheme : DefinitionBase
    {
    }

    /// <summary>
    /// An ColorScheme object hodls information to pack definitions from. These are actual Defintions as a result of the tremendous overhead with xml serialization.
    /// </summary>
    [Serializable()]
    public class ColorScheme : DefinitionBase
    {
    }

    /// <summary>
    /// An ScoringAlgorithm object hodls information to pack definitions from. These are actual Defintions as a result of the tremendous overhead with xml serialization.
    /// </summary>
    [Serializable()]
    public class ScoringAlgorithm : DefinitionBase
    {
    }

    /// <summary>
    /// An Condition object holds information to pack definitions from. These are actual Definitions as a result of the tremendous overhead with
    /// XML serialization!
    /// </summary>
    [Serializable()]
    public class Condition : DefinitionBase
    {
    }
}
