/*
 * Collects the values MsoVersionHelper.GetMsoVersion returns for each MsoVersion integer from
 * Office2010 through Office2016 inclusive, in ascending order, dropping every NotInstalled result.
 */
using System.Collections.Generic;
using WELRINIX.Clients.Office.Common.Models;
using System.Management;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    public class MsoInstallation
    {
		public static List<MsoVersion> KnownMsoInstallations()
		{
			List<MsoVersion> KnownMsoInstallations = new List<MsoVersion>();
			for (int i = (int)MsoVersion.Office2010; i <= (int)MsoVersion.Office2016; i++)
			{
				MsoVersion msoVersion = MsoVersionHelper.GetMsoVersion(i);
				if (msoVersion != MsoVersion.NotInstalled)
					KnownMsoInstallations.Add(msoVersion);
			}
			return (KnownMsoInstallations);
		}
	}
}
