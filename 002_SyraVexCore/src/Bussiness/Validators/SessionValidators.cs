/*
 * Decides whether a saved session has expired, whether inventory, outs or audits still await
 * submission, and whether stock was sent today.
 */
using SyraVex.Core.Bussiness.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SyraVex.Core.Bussiness.Validators
{
	public static class SessionValidators
	{
		public static readonly int hasValue = 0;
		public static readonly int MaxTimeSession = 2;
		public static bool ValidateSessionExpired(string date)
        {
            if (string.IsNullOrEmpty(date))
            {
                return false;
            }

            // Forces en-US so the date parses as month/day; later parsing on this thread also uses
            // it.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            // Expired at two hours or more: a date three hours old gives 3 >= 2, so true.
            return (DateTime.Now - Convert.ToDateTime(date)).TotalHours >= MaxTimeSession;
		}

		public static bool IsInformationPendingForSubmit(IEnumerable<ProductModel> inventory, IEnumerable<ProductModel> outs, IEnumerable<CategoryModel> audits)
		{
			return inventory.ToList().Count > hasValue || outs.ToList().Count > hasValue || audits.ToList().Count > hasValue;
		}

		public static bool ValidateDateSendStock(string date)
		{
			if(date != null)
			{
				return DateTime.Parse(date).Date.Equals(DateTime.Now.Date);
			}

			return false;
		}
	}
}
