/*
 * Uses WMI to find the physical disk behind a logical drive letter and fills a DiskInfo with that
 * disk's properties. GetDiskInfo walks every logical-disk-to-partition association and pulls the
 * drive letter and partition name out of the quoted object paths with getValueInQuotes. When the
 * letter matches, it scans all disk drives for the one named after the partition's disk index. It
 * copies selected properties into DiskInfo and appends them and several geometry values to Id. Any
 * exception is swallowed, so callers may get a partly filled or all-empty object.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Pelteza.Helper
{
    public class DiskInfo
    {
        /// <summary>
        /// Every field starts as an empty string, so an unmatched letter yields blanks and the Id
        /// appends start from "" rather than null.
        /// </summary>
        private string _type = "";
        private string _name = "";
        private string _decription = "";
        private string _revision = "";
        private string _model = "";
        private string _id = "";
        private string _manufacturer = "";
        private string _serial = "";

        public DiskInfo()
        {
        }

        /// <summary>
        /// These ComponentModel attributes only change how a property grid labels, groups and locks
        /// the value; code can still set it freely.
        /// </summary>
        [System.ComponentModel.DisplayName("Type")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("Disk type")]
        [System.ComponentModel.Category("Disk")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("Disk Name")]
        [System.ComponentModel.DisplayName("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [System.ComponentModel.DisplayName("Description")]
        [System.ComponentModel.Description("Disk description")]
        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.ReadOnly(true)]
        public string Description
        {
            get { return _decription; }
            set { _decription = value; }
        }

        [System.ComponentModel.Description("Disk firmware revision")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.DisplayName("Firmware revision")]
        public string Revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        [System.ComponentModel.Description("Disk Model")]
        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.DisplayName("Model")]
        [System.ComponentModel.ReadOnly(true)]
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        [System.ComponentModel.DisplayName("Serial Number")]
        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("Disk serial number")]
        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("Manufacturer")]
        [System.ComponentModel.Description("Disk manufacturer")]
        [System.ComponentModel.Category("Disk")]
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        /// <summary>
        /// Browsable(false) hides Id from a property grid; it is a concatenation of raw WMI values,
        /// not a single property.
        /// </summary>
        [System.ComponentModel.Category("Disk")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("Disk ID")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DisplayName("Id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    public class Disk
    {
        /// <summary>
        /// Get DiskInfo by letter
        /// </summary>
        /// <param name="diskLetter"></param>
        /// <returns>Disk Info</returns>
        public static DiskInfo GetDiskInfo(string diskLetter)
        {
            // Created before the try so it is returned even when the lookup fails partway through.
            DiskInfo retVal = new DiskInfo();
            try
            {
                // Step 1: mapping drive to partition   
                ManagementObjectSearcher ldtopSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDiskToPartition");

                // Each row links one logical disk to one partition; the loop does not stop at the
                // first match and runs over every row.
                foreach (ManagementObject ldtopMO in ldtopSearcher.Get())
                {
                    // Step 2: mapping partition to disk
                    String[] resultIds = null;

                    String partId, driveId;
                    // Both references are WMI object paths; the first quoted value is the drive
                    // letter or partition name.
                    driveId = getValueInQuotes(ldtopMO["Dependent"].ToString());
                    String antecedent = getValueInQuotes(ldtopMO["Antecedent"].ToString());


                    // For a partition name such as "Disk #1, Partition #0", the first piece is
                    // "Disk #1", and removing six characters below leaves "1"; a shorter first
                    // piece makes Remove throw.
                    resultIds = antecedent.Split(',');

                    // Drops the first six characters of the partition name's leading part, leaving
                    // the number that matches the physical drive index.
                    partId = resultIds[0].Remove(0, 6).Trim();


                    // Step 3: find matched device
                    if (driveId == diskLetter)
                    {
                        // Step 4: retrieve disk info
                        ManagementObjectSearcher ddSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

                        // The drive list is queried only for the row whose letter matches, and
                        // every drive in it is compared by name.
                        foreach (ManagementObject ddMO in ddSearcher.Get())
                        {
                            // A drive matches when its name is the physical drive prefix followed
                            // by that number.
                            if (ddMO["Name"].ToString() == @"\\.\PHYSICALDRIVE" + partId)
                            {
                                // Values are appended to Id in the order WMI enumerates the
                                // properties, not in the order of the checks below.
                                foreach (PropertyData pd in ddMO.Properties)
                                {
                                    //Interface Type
                                    if (pd.Name == "InterfaceType")
                                    {
                                        // Each Value.ToString() throws on a null value, which ends
                                        // the whole lookup through the catch below.
                                        retVal.Type = pd.Value.ToString();
                                        // Id gets no separator between values, so an interface
                                        // type followed by a description run together into one
                                        // string.
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //Description
                                    if (pd.Name == "Description")
                                    {
                                        retVal.Description = pd.Value.ToString();
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //Firmware revision
                                    if (pd.Name == "FirmwareRevision")
                                    {
                                        retVal.Revision = pd.Value.ToString();
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //Manufacturer
                                    if (pd.Name == "Manufacturer")
                                    {
                                        retVal.Manufacturer = pd.Value.ToString();
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //Model
                                    if (pd.Name == "Model")
                                    {
                                        retVal.Model = pd.Value.ToString();
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //SerialNumber
                                    if (pd.Name == "SerialNumber")
                                    {
                                        // Serial holds only the parsed part, but Id gets the full
                                        // raw value.
                                        retVal.Serial = parseSerialFromDeviceID(pd.Value.ToString());
                                        retVal.Id += pd.Value.ToString();
                                    }
                                    //Size: Bytes                                     
                                    if (pd.Name == "Caption" ||
                                        pd.Name == "DeviceID" ||
                                        pd.Name == "PNPDeviceID" ||
                                        pd.Name == "Signature" ||
                                        pd.Name == "Size"||
                                        pd.Name == "TotalCylinders" ||
                                        pd.Name == "TotalHeads"||
                                        pd.Name == "TotalSectors" ||
                                        pd.Name == "TotalTracks" ||
                                        pd.Name == "TracksPerCylinder"                                        
                                    )
                                    {
                                        // These properties feed only Id; numeric ones such as Size
                                        // are appended as their decimal text.
                                        retVal.Id += pd.Value.ToString();
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // Holds whatever was set before any exception, or all empty strings if the letter
            // never matched.
            return retVal;
        }

        /// <summary>
        ///  Parse First Quotes
        /// </summary>
        /// <param name="inValue"></param>
        /// <returns></returns>
        private static string getValueInQuotes(string inValue)
        {
            // With no quote at all, both searches return -1 and Substring is given a negative
            // length and throws. A path ending in DeviceID="C:" gives C:.
            int startPos = inValue.IndexOf("\"");

            //Char " is only one char, we need to +1
            int endPos = inValue.IndexOf("\"", startPos + 1);

            // Get the string between quote char.            
            return inValue.Substring(startPos + 1, endPos - startPos - 1);
        }

        /// <summary>
        /// Keeps the text after the last backslash, up to the first ampersand.
        /// </summary>
        private static string parseSerialFromDeviceID(string deviceId)
        {
            string strSerialNumber = deviceId;
            string[] sppListDeviceIDString;
            int count;
            string[] sppListLastPieceInDeviceID;

            // Split always returns at least one element, so the last index is valid even when
            // there is no backslash or the input is empty.
            sppListDeviceIDString = strSerialNumber.Split('\\');
            count = sppListDeviceIDString.Length - 1;
            string LastPieceInDeviceID = sppListDeviceIDString[count].ToString();
            sppListLastPieceInDeviceID = LastPieceInDeviceID.Split('&');

            // For input "ABC\DEF&1" the last piece is "DEF&1" and the result is "DEF"; without an
            // ampersand the whole last piece is returned.
            return sppListLastPieceInDeviceID[0];
        }        
    }
}
