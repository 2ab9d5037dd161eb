/*
 * Defines three field modes and a flags enum of table options, each value a distinct bit.
 */
using System;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    public enum FieldMode { Standard, Formula, Lookup }

    [Flags]
    public enum GenResultTableOptions { ned = 0x01, nvw = 0x02, phd = 0x04, abs = 0x10, csv = 0x20, tsv = 0x40, sortorder_A = 0x80, sortorder_D = 0x100}
}
