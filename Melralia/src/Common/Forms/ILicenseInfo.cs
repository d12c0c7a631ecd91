/*
 * Read-only license queries: a module list, a product code, a check on page authority, and a
 * module usage count looked up by ID.
 */
using System;
using System.Collections.Generic;

namespace Melralia.Common.Forms
{
    public interface ILicenseInfo
    {
        String[] GetCurrentUserAuthorityInfo();
        List<LicenseUnit> LicenseList { get; }
        LicenseModule AllModule { get; }
        string PRD_CD { get; }
        bool HasAuthorityPage(string pageid);
        int GetUsingModuleCountByName(string moduleID);
    }
}
