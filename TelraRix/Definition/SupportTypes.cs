/*
 * Lists three support levels, None, Basic and Prioritized, numbered 0 to 2.
 */
using System;

namespace TelraRix.Definition
{
    #region DefinitionsFile

    [Serializable]
    public enum SupportTypes
    {
        None,
        Basic,
        Prioritized,
    }

    #endregion
}
