/*
 * Promotion targets; the last three members alias the first, sharing value 0.
 */
using UnityEngine;

public enum Promotions
{
    ALLENOR,DORVIZA_PROFILE,
    DEFAULTLISTING = ALLENOR, MUKTICAMP = ALLENOR, MUKTICAMP_MARK10 = ALLENOR
}
