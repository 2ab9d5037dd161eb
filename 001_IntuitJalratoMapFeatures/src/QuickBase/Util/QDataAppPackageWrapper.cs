/*
 * Declares enums for permission levels and flat or structured query output.
 */
using System.Security;
using System.Security.Permissions;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    public enum PermissionLevel { none, any, own };
    public enum QueryOutputFormat { Flat, Structured }
}
