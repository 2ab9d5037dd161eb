/*
 * Defines field types and a flags enum of query options whose values are distinct bits.
 */
using System;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    public enum FieldType { Checkbox, Dblink, Date, Duration, Email, File, Float, Currency, Rating, Phone, Text, Timeofday, Url }

    [Flags]
    public enum DoQueryOptions {  nvw = 0x01, sortorder_A = 0x02, sortorder_D = 0x04 }
}
