/*
 * Holds one key/value application version entry as received from the remote service, with its
 * dates kept as strings.
 */
using System;
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class AppVersionDto
    {
        public Guid Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public string DateCreated { get; set; }
        public string DateModified { get; set; }
    }
}
