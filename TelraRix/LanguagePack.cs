/*
 * Serializable definition that adds nothing beyond what DefinitionBase supplies.
 */
using System;

namespace TelraRix
{
    [Serializable]
    public class LanguagePack : DefinitionBase
    {
    }
}
