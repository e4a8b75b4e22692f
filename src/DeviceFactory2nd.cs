/*
 * Extends the base device factory so that VISA devices opened over USB get a timeout of 10000, and
 * maps each device-list entry to vendor and product ID strings by the model text found in its
 * name.
 */
using System;
using GraphLib;

namespace Graph2nd
{
    class DeviceFactory2nd : DeviceFactoryBase
    {
        public DeviceFactory2nd(DeviceSettingList setting):base(setting) {}

        // Sets a longer timeout on the opened USB device.
        public override GraphLib.VisaDevice openFromUSB(int no)
        {
            GraphLib.VisaDevice vd = base.openFromUSB(no);
            vd.SetTimeout(10000);
            return vd;
        }
        
        /// <summary>
        /// The search is case-sensitive and matches anywhere in the name. FRA5022 is tested before
        /// FRA5014, so a name containing both gets the FRA5022 answer. Any other name returns an
        /// empty string.
        /// </summary>
        public override string GetVenderNo(int index) {
            if (deviceList[index].Name.IndexOf("FRA5022") >= 0)
            {
                return "0x0D4A";
            }
            else
            {
                if (deviceList[index].Name.IndexOf("FRA5014") >= 0)
                {
                    return "0x0D4A";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Uses the same name tests in the same order as GetVenderNo, so both methods classify one
        /// index the same way. Only the product string differs per model.
        /// </summary>
        public override string GetProductNo(int index) {
            if (deviceList[index].Name.IndexOf("FRA5022") >= 0)
            {
                return "0x000F";
            }
            else
            {
                if (deviceList[index].Name.IndexOf("FRA5014") >= 0)
                {
                    return "0x0012";
                }
                else
                {
                    return "";
                }
            }
        }
	}
}
