/*
 * Gives the technology device entries allowed by the current license: for the Exchange and
 * DeveloperEncoding levels, all TemplateIDirectorTechnology entries plus one ISE entry and one
 * command-line entry; for any other level, an empty list.
 */
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template.Objects;
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    public static class TechnologyUtils
    {
        public static List<TechnologyDeviceInfo> DeviceInfoList
        {
            get
            {
                if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Exchange ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.DeveloperEncoding)
                {
                    // A new list is built on each read, so changing it does not affect later
                    // reads; capacity leaves room for the two appended entries.
                    List<TechnologyDeviceInfo> technologyList = new List<TechnologyDeviceInfo>(TemplateIDirectorTechnology.DeviceInfoList.Count + 2);

                    technologyList.AddRange(TemplateIDirectorTechnology.DeviceInfoList);

                    technologyList.Add(TemplateIseTechnology.GetTemplateIseDeviceInfo(true));

                    technologyList.Add(TemplateCommandLineTechnology.CommandLineDeviceInfo);
                    return technologyList;
                }
                return new List<TechnologyDeviceInfo>(0);
            }
        }
    }
}
