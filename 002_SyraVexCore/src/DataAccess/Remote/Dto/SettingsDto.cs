/*
 * One configuration setting, held as a key/value pair of strings.
 */
using System;
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class SettingsDto
    {
        public Guid Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
