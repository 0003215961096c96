/*
 * Driver loader that returns a new OkDriver for any volume type and device id, and returns null
 * instead of an application driver.
 */
using System;
using ELBETO.iDirector;

namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    public class Loader : IDriverLoader
    {
        public IDeviceDriver LoadDeviceDriver(String volumeType, UInt32 devid)
        {
            return new OkDriver();
        }
        public IApplicationDriver LoadApplicationDriver(String volumeType, UInt32 deviceName, UInt32 appName)
        {
            return null;
        }
    }
}
