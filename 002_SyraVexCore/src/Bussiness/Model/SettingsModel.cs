/*
 * One key/value setting identified by a Guid.
 */
using System;

namespace SyraVex.Core.Bussiness.Model
{
    public class SettingsModel
    {
        public Guid Id { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
