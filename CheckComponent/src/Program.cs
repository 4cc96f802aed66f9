/*
 * Chooses a process exit code from two integer arguments, two processor-architecture environment
 * variables, a registry key under Wow6432Node and the installer product check in Functions. The
 * first argument picks a mode: 0 yields -1 or -2, while 1 yields 1 or 0, with the second argument
 * choosing between two check orders. Any other input reaches the final -3.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace CheckComponent
{
    class Program
    {
        static int Main(string[] args)
        {
            Functions func = new Functions();
            // Windows defines PROCESSOR_ARCHITEW6432 only for a 32-bit process on 64-bit Windows,
            // so null also covers a 64-bit process, whose PROCESSOR_ARCHITECTURE is then AMD64,
            // not x86.
            string check64 = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
            string InstallationArch = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");


            // int.Parse throws FormatException on non-numeric arguments; nothing catches it, so
            // the process ends with an exception instead of a code.
            if (args.Count() == 2)
            {
                int frm = int.Parse(args[0]);
                int testmsde = int.Parse(args[1]);

                if (frm == 0) //is CHecking From Access
                {

                    if (check64 == null)//OS is 32 bit
                    {

                        if (InstallationArch == "x86")//32 bit installation
                        {
                            return -1;
                        }
                        else //AMD64 INstallation 
                        {

                            // The product check runs before the registry check, so a found product
                            // gives -2 whatever the key says; the key alone gives -1, and neither
                            // gives -2.
                            if (func.Is64BitMSDEInstalled())
                            {
                                return -2;
                            }
                            else if (func.IsKeyExist(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\InstallRoot"))
                            {
                                return -1;
                            }
                            else
                            {
                                return -2;

                            }
                        }


                    }
                    else//OS is 64 bit
                    {
                        //Now find 32 or 64 and return the case.

                        if (func.Is64BitMSDEInstalled())
                        {
                            // Same order and results as the AMD64 branch, so in mode 0 only a null
                            // PROCESSOR_ARCHITEW6432 with x86 skips both probes.
                            return -2;
                        }
                        else if (func.IsKeyExist(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\InstallRoot"))
                        {
                            return -1;
                        }
                        else
                        {
                            return -2;
                        }
                    }




                }

                // Values of testmsde other than 0 and 1 fall through to -3.
                if (frm == 1)//From Office or vice versa
                {

                    if (testmsde == 0) //is Checking 64 bit msde
                    {
                        //case 6
                        if (func.Is64BitMSDEInstalled())
                        {
                            return 1;
                        }
                        else
                        {

                            // Reached only when the product is absent. Example: a null
                            // PROCESSOR_ARCHITEW6432 with x86 gives 1 if the key exists and 0 if
                            // it does not; any other combination of architecture values gives 1.
                            if (check64 == null) //32 Bit OS
                            {
                                //case 3
                                if (func.IsKeyExist(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\InstallRoot") && InstallationArch == "x86")
                                {
                                    return 1;
                                }

                                //case 4
                                if (InstallationArch == "x86")
                                {
                                    return 0;
                                }

                                //case 5
                                return 1;
                            }
                            else //64 bit OS
                            {
                                func.IsKeyExist(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\InstallRoot");
                                //case 2 
                                return 1;
                            }


                        }


                    }
                    // Returns 1 on the first test that passes, in this order: a null
                    // PROCESSOR_ARCHITEW6432 with x86, then the key, then the product; 0 only when
                    // all three fail.
                    if (testmsde == 1)
                    {

                        //case 7
                        if (check64 == null && InstallationArch == "x86")
                        {
                            return 1;
                        }

                        //case 8
                        if (func.IsKeyExist(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\14.0\\Access Connectivity Engine\\InstallRoot"))
                        {
                            return 1;
                        }
                        //case 9
                        if (func.Is64BitMSDEInstalled())
                        {
                            return 1;
                        }
                        //case 10
                        return 0;


                    }

                }


            }



            // Reached for an argument count other than two, or a mode or testmsde value outside 0
            // and 1.
            return -3;
        }





    }
}
