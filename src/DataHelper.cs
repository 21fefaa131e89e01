/*
 * Helper routines that turn 32-bit integers into four big-endian byte values and back by going
 * through binary text, plus padding, splitting, trimming and counting helpers for arrays and
 * simple whole-file reads and writes. IntDataToByteArray chains Convert10to2_int, Zero_PlusLeft,
 * ByteArrayMake and Convert2to10_int, and ByteToInt runs the same steps in reverse. Most failures
 * do not throw: each method clears the shared EXC field at its start, catches exceptions inside
 * its try, stores the message in EXC and returns whatever it had built so far. A few inputs, such
 * as a null string in Zero_PlusLeft or a zero piece width in ByteArrayMake, fail before the try
 * and throw to the caller.
 */
namespace SuchiKumi2Sin
{
    class DataHelper
    {
        /// <summary>
        /// Methods that call other methods here end with whatever the last inner call left in this
        /// field, so it must be read right after the call of interest.
        /// </summary>
        public string EXC= "";
        /// <summary>
        /// Startup folder of the Windows Forms application, read once when the object is created.
        /// </summary>
        public string PATHNAME = System.Windows.Forms.Application.StartupPath;
        public string SETDIRECTRY = "SetDirectry";

        /// <summary>
        /// Fills the array in order with every "p1,p2" pair of numbers from 0 to kaz-1, p2 varying
        /// fastest; for kaz 2 this gives "0,0", "0,1", "1,0", "1,1". len must be at least kaz*kaz:
        /// a larger len leaves trailing nulls, and a smaller one stops at the first index past the
        /// end, sets EXC and returns the pairs written so far.
        /// </summary>
        public string[] MakeCombinations(int len, int kaz)
        {
            this.EXC = "";
            string[] skeys = new string[len];

            try
            {
                int n = 0;
                for (int p1 = 0; p1 < kaz; p1++)
                {
                    for (int p2 = 0; p2 < kaz; p2++)
                    {
                        skeys[n] = p1.ToString() + ","+ p2.ToString();
                        n++;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return skeys;
            }
            return skeys;
        }

        /// <summary>
        /// Binary text without leading zeros. Negative input gives the 64-bit two's complement
        /// form.
        /// </summary>
        public string Convert10to2_long(string number)
        {
            this.EXC = "";
            string sdata = "";

            try
            {
                sdata = System.Convert.ToString(System.Convert.ToInt64(number), 2);
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return sdata;
            }
            return sdata;
        }

        /// <summary>
        /// Left-pads with "0" until the text has keta characters, so "101" with keta 8 becomes
        /// "00000101"; text already keta long or longer comes back unchanged, not cut.
        /// </summary>
        public string Zero_PlusLeft(string sdata, int keta)
        {
            this.EXC = "";
            string sdata3 = "";
            // A null sdata throws here, before the try, so the exception reaches the caller rather
            // than EXC.
            int len = sdata.Length;

            try
            {
                if (len < keta)
                {
                    for (int n = 0; n < keta - len; n++)
                    {
                        sdata3 = sdata3 + "0";
                    }
                    sdata3 = sdata3 + sdata;
                }
                else
                {
                    sdata3 = sdata;
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return sdata3;
            }
            return sdata3;
        }

        /// <summary>
        /// Returns the index of the first null or empty entry, or the array length when there is
        /// none; an empty array gives 0. For {"a", "b", null, "c"} it returns 2.
        /// </summary>
        public int ArrayNoGet(string[] test)
        {
            this.EXC = "";
            int n=0;
            int len = test.Length;

            try
            {
                for (int p1 = 0; p1 < len; p1++)
                {
                    // On the last index n is first set to the full length, so a non-empty last
                    // entry counts every entry while an empty one is still caught by the check
                    // below; for {"a", ""} n becomes 2 and then 1.
                    if(p1 == len-1)
                    {
                        n = len;
                    }
                    if (string.IsNullOrEmpty(test[p1]))
                    {
                        n = p1;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return n;
            }

            return n;

        }

        /// <summary>
        /// Same counting as the string overload, with 0 marking the end instead of an empty string;
        /// {5, 7, 0, 9} gives 2, and {5, 7} also gives 2.
        /// </summary>
        public int ArrayNoGet(int[] test)
        {
            this.EXC = "";
            int n = 0;
            int len = test.Length;

            try
            {
                for (int p1 = 0; p1 < len; p1++)
                {
                    if (p1 == len - 1)
                    {
                        n = len;
                    }
                    if(test[p1]==0)
                    {
                        n=p1;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return n;
            }

            return n;

        }

        /// <summary>
        /// Returns a new array of length n holding the first n entries of sdata; if n exceeds the
        /// length of sdata, copying stops at its end, EXC is set and the remaining entries stay
        /// null.
        /// </summary>
        public string[] ReSizuArray(string[] sdata, long n)
        {
            this.EXC = "";

            string[] sdatan = new string[n];

            try
            {
                for (long i = 0; i < n; i++)
                {
                    sdatan[i] = sdata[i];
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return sdatan;
            }

            return sdatan;
        }

        /// <summary>
        /// Integer counterpart of the string overload; entries past the end of idata stay 0 and EXC
        /// is set.
        /// </summary>
        public int[] ReSizuArray(int[] idata, long n)
        {
            this.EXC = "";

            int[] idatan = new int[n];

            try
            {
                for (long i = 0; i < n; i++)
                {
                    idatan[i] = idata[i];
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return idatan;
            }

            return idatan;
        }

        /// <summary>
        /// Replaces the file at pathn with sdata encoded as UTF-8, creating it if needed; an empty
        /// sdata still leaves an emptied file. Nothing is returned, so a failure shows only through
        /// EXC.
        /// </summary>
        public void StringEmptyWrite(string pathn, string sdata)
        {
            EXC = "";
            System.IO.StreamWriter oout = null;
            try
            {
                oout = new System.IO.StreamWriter(pathn, false, System.Text.Encoding.GetEncoding("UTF-8"));

                oout.Write(sdata);
                oout.Flush();
                oout.Close();
            }
            catch (System.Exception e)
            {
                if (oout != null)
                {
                    // Close releases the file even when it throws again on the failed flush.
                    try
                    {
                        oout.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                }

                this.EXC = e.Message;

            }
        }

        /// <summary>
        /// Splits a 32-bit value into four byte values, most significant first, by way of binary
        /// text: 258 becomes "100000010", is padded to 32 digits, cut into four 8-digit groups and
        /// parsed to {0, 0, 1, 2}. A negative value uses its two's complement form, so -1 gives
        /// {255, 255, 255, 255}.
        /// </summary>
        public int[] IntDataToByteArray(int idat)
        {
            string sdata ="";
            string[] sarr = new string[4];
            int[] idata = new int[4];

            EXC = "";

            try
            {
                sdata = Convert10to2_int(idat.ToString());
                sdata = Zero_PlusLeft(sdata, 32);
                sarr = ByteArrayMake(sdata, 8);
                for (int n = 0; n < 4; n++)
                {
                    idata[n] = Convert2to10_int(sarr[n]);
                }
            }
            catch (System.Exception e)
            {
                EXC = e.Message;
                return idata;
            }

            return idata;
        }

        /// <summary>
        /// Applies the single-value overload to each element and lays the four results end to end,
        /// so {1, 258} gives {0, 0, 0, 1, 0, 0, 1, 2}. Inner calls catch their own errors, so EXC
        /// afterwards reflects only the conversion of the last element.
        /// </summary>
        public int[] IntDataToByteArray(int[] idat)
        {
            int len = idat.Length;
            int n = 0;
            int[] iarr = new int[4];
            int an = 0;
            int[] idata = new int[len*4];

            EXC = "";

            try
            {   
                for (;n < len; n++)
                {
                    iarr = IntDataToByteArray(idat[n]);
                    for(int n2=0; n2 < 4; n2++)
                    {
                        idata[an] = iarr[n2];
                        an++;
                    }
                }
            }
            catch (System.Exception e)
            {
                EXC = e.Message;
                return idata;
            }

            return idata;
        }

        /// <summary>
        /// Parses binary text as a signed 32-bit value; 32 digits starting with 1 are read as two's
        /// complement, so 32 ones give -1. Longer or non-binary text sets EXC and returns 0.
        /// </summary>
        public int Convert2to10_int(string sin2)
        {
            EXC = "";
            int sout = 0;

            try
            {
                sout = System.Convert.ToInt32(sin2, 2);
            }
            catch(System.Exception e)
            {
                EXC = e.Message;
                return sout;
            }

            return sout;

        }

        /// <summary>
        /// Converts each entry in turn; the first entry that fails stops the loop, sets EXC, and
        /// leaves it and all later entries 0.
        /// </summary>
        public int[] Convert2to10_int(string[] sin2)
        {
            EXC = "";
            int ln = sin2.Length;
            int[] sout = new int[ln];

            try
            {
                for (int i = 0; i < ln; i++)
                {
                    sout[i] = System.Convert.ToInt32(sin2[i], 2);
                }
            }
            catch (System.Exception e)
            {
                EXC = e.Message;
                return sout;
            }

            return sout;

        }

        /// <summary>
        /// Cuts the text into consecutive pieces of keta characters; a tail shorter than keta is
        /// dropped, so "1010101011" with keta 4 gives {"1010", "1010"}. A keta of 0 throws at the
        /// array size, outside the try.
        /// </summary>
        public string[] ByteArrayMake(string sin2, int keta)
        {
            this.EXC = "";
            int ln = sin2.Length;
            int le=0;
            string [] sd = new string[ln / keta];

            try
            {
                ln = ln / keta;
                for (int n = 0; n < ln; n++)
                {
                    sd[n] = sin2.Substring(le, keta);
                    le = le + keta;
                }
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return sd;
            }

            return sd;
        }

        /// <summary>
        /// Size of the file in bytes; a missing file or invalid path gives 0 with EXC set, so 0
        /// alone does not tell an empty file from a failure.
        /// </summary>
        public long FileLength(string pathn)
        {
            this.EXC = "";
            long flength = 0;

            try
            {
                System.IO.FileInfo fcheck = new System.IO.FileInfo(pathn);
                flength = fcheck.Length;
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return flength;
            }

            return flength;
        }

        /// <summary>
        /// Signed 32-bit counterpart of Convert10to2_long: negative text gives 32 digits of two's
        /// complement, and text outside the int range sets EXC and returns an empty string.
        /// </summary>
        public string Convert10to2_int(string number)
        {
            this.EXC = "";
            string sdata = "";

            try
            {
                sdata = System.Convert.ToString(System.Convert.ToInt32(number), 2);
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return sdata;
            }
            return sdata;
        }

        /// <summary>
        /// Reverses IntDataToByteArray: the first four entries, most significant first, are each
        /// padded to 8 binary digits, joined and parsed, so {0, 0, 1, 2} gives 258 and {255, 255,
        /// 255, 255} gives -1.
        /// </summary>
        public int ByteToInt(int[] idat)
        {
            this.EXC = "";
            int datan = 0;
            string[] sdata = new string[4];
            string sdata2 = "";

            try
            {
                for (int n = 0; n < 4; n++)
                {
                    sdata[n] = Convert10to2_int(idat[n].ToString());
                    sdata[n] = Zero_PlusLeft(sdata[n], 8);
                }

                // Each entry must lie from 0 to 255: padding never shortens text, so a larger or
                // negative entry makes the joined text longer than 32 digits and the inner parse
                // returns 0 with EXC set. Fewer than four entries stop the loop with EXC set and 0
                // returned.
                sdata2 = sdata[0] + sdata[1] + sdata[2] + sdata[3];

                datan = Convert2to10_int(sdata2);
            }
            catch (System.Exception e)
            {
                this.EXC = e.Message;
                return datan;
            }

            return datan;

        }

        /// <summary>
        /// Fills the caller's array with the file's bytes from index 0 and returns that same array.
        /// It must be at least as long as the file, for example sized by FileLength; otherwise EXC
        /// is set, the stream is closed, and only the bytes read so far are kept.
        /// </summary>
        public int[] ByteReadFile(string pathn, int[] idata)
        {
            this.EXC = "";
            int n = 0;
            int a = 0;
            System.IO.FileStream fs = null;

            try
            {
                fs =
                    new System.IO.FileStream(pathn, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // ReadByte gives each byte as 0 to 255 and -1 only at end of file, so the loop
                // stores exactly the file's bytes in order.
                while ((n = fs.ReadByte()) != -1)
                {
                    idata[a] = n;
                    a++;
                }

                fs.Close();
            }
            catch (System.Exception e)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                EXC = e.Message;
                return idata;
            }

            return idata;

        }

        /// <summary>
        /// Same reading as the int[] overload but into a byte array, filled from index 0 and
        /// returned; it must be at least as long as the file, and the cast below never loses a
        /// value because n is 0 to 255 there.
        /// </summary>
        public byte[] ByteReadFile(string pathn, byte[] bdata)
        {
            this.EXC = "";
            int n = 0;
            int a = 0;
            System.IO.FileStream fs = null;

            try
            {
                fs =
                    new System.IO.FileStream(pathn, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                while ((n = fs.ReadByte()) != -1)
                {
                    bdata[a] = (byte)n;
                    a++;
                }

                fs.Close();
            }
            catch (System.Exception e)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                EXC = e.Message;
                return bdata;
            }

            return bdata;

        }



    }

}
