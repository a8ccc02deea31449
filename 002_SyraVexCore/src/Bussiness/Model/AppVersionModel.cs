/*
 * One key/value entry of application version data, identified by a Guid, with creation and
 * modification dates held as strings.
 */
using System;

namespace SyraVex.Core.Bussiness.Model
{
    public class AppVersionModel
    {
        public Guid Id { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public string DateCreated { get; set; }

        public string DateModified { get; set; }
    }
}
