/*
 * Gives named integer constants for chip manufacturer codes and turns any code into a readable
 * title by asking the native library. The constants are plain compile-time values that callers
 * compare against a code read elsewhere; nothing here checks that a code matches one of them. The
 * only runtime path is toString, which hands the code and a fixed-size character buffer to one
 * native function. It throws when that function reports a negative result and otherwise returns
 * the text the native side wrote. No state is kept between calls, so toString has no call-order
 * requirements.
 */
namespace NORTAVIO
{
    /// <summary>
    /// The codes are public const ints, so their values are copied into calling assemblies at
    /// compile time, and changing a value here reaches callers only when they are rebuilt. The
    /// values are not contiguous: 23, 43 and 54 have no constant, and nothing is defined between
    /// 108 and 126. A switch over these constants therefore cannot cover every code that toString
    /// accepts, so any code matching should keep a default branch.
    /// </summary>
    public class Iec7816_MfrCode
    {
        /// <summary>
        /// Motorola.
        /// <para />
        /// Motorola, USA / Phoenix, USA.
        /// </summary>
        public const int Motorola = 1;

        /// <summary>
        /// STM Microelectronics.
        /// <para />
        /// SGS Thomson Microelectric SA, France.
        /// </summary>
        public const int Stm = 2;

        /// <summary>
        /// Hitachi.
        /// <para />
        /// Hitachi Ltd., Japan.
        /// </summary>
        public const int Hitachi = 3;

        /// <summary>
        /// NXP.
        /// <para />
        /// NXP B.V. / PHILIPS Semiconductors GmbH, Germany.
        /// </summary>
        public const int Nxp = 4;

        /// <summary>
        /// Infineon.
        /// <para />
        /// Infineon Technologies AG, Germany.
        /// </summary>
        public const int Infineon = 5;

        /// <summary>
        /// Cylink.
        /// <para />
        /// Cylink Corporation.
        /// </summary>
        public const int Cylink = 6;

        /// <summary>
        /// Texas Instruments.
        /// <para />
        /// Texas Instruments Semiconductors Philippines.
        /// </summary>
        public const int Ti = 7;

        /// <summary>
        /// Fujitsu.
        /// <para />
        /// Fujitsu Semiconductors, Japan.
        /// </summary>
        public const int Fujitsu = 8;

        /// <summary>
        /// Matsushita.
        /// <para />
        /// Matsushita Semiconductors, Japan.
        /// </summary>
        public const int Matushita = 9;

        /// <summary>
        /// NEC.
        /// <para />
        /// NEC Japan.
        /// </summary>
        public const int Nec = 10;

        /// <summary>
        /// Oki.
        /// <para />
        /// Oki Electric Industry Co. Ltd.
        /// </summary>
        public const int Oki = 11;

        /// <summary>
        /// Toshiba.
        /// <para />
        /// Toshiba Corporation, Japan.
        /// </summary>
        public const int Toshiba = 12;

        /// <summary>
        /// Mitsubishi.
        /// <para />
        /// Mitsubishi Electric Corporation, Japan.
        /// </summary>
        public const int Mitsubishi = 13;

        /// <summary>
        /// Samsung.
        /// <para />
        /// Samsung Electronics Company Ltd, Korea.
        /// </summary>
        public const int Samsung = 14;

        /// <summary>
        /// Hyundai Electronics.
        /// <para />
        /// Hyundai Electronics, Korea.
        /// </summary>
        public const int Hyundai = 15;

        /// <summary>
        /// LG Semiconductors.
        /// <para />
        /// LG Semiconductors Company Limited.
        /// </summary>
        public const int Lg = 16;

        /// <summary>
        /// EMOSYN-EM.
        /// <para />
        /// EM Microelectronic-Marin SA, Switzerland.
        /// </summary>
        public const int Emosyn_em = 17;

        /// <summary>
        /// INSIDE Technologies.
        /// <para />
        /// INSIDE Technology, France.
        /// </summary>
        public const int Inside = 18;

        /// <summary>
        /// ORGA Kartensysteme GmbH.
        /// <para />
        /// ORGA Kartensysteme GmbH, Germany.
        /// </summary>
        public const int Orga = 19;

        /// <summary>
        /// Sharp.
        /// <para />
        /// Sharp Corporation, Japan.
        /// </summary>
        public const int Sharp = 20;

        /// <summary>
        /// Microchip.
        /// <para />
        /// Atmel Corporation, France.
        /// </summary>
        public const int Microchip = 21;

        /// <summary>
        /// EMARIN.
        /// <para />
        /// EM Microelectronic-Marin SA, Switzerland.
        /// </summary>
        public const int Em = 22;

        /// <summary>
        /// SMARDTV.
        /// <para />
        /// SMARDTV SA, Switzerland. Formerly: SCM Microsystems Inc., USA.
        /// </summary>
        public const int Zmd = 24;

        /// <summary>
        /// Xicor.
        /// <para />
        /// Xicor Inc., USA.
        /// </summary>
        public const int Xicor = 25;

        /// <summary>
        /// Sony.
        /// <para />
        /// Sony Corporation, Japan.
        /// </summary>
        public const int Sony = 26;

        /// <summary>
        /// Malaysia Microelectronics Solutions.
        /// <para />
        /// Malaysia Microelectronic Solutions Sdn Bhd, Malaysia.
        /// </summary>
        public const int Malaysia = 27;

        /// <summary>
        /// EMOSYN.
        /// <para />
        /// Emosyn, USA.
        /// </summary>
        public const int Emosyn = 28;

        /// <summary>
        /// Shanghai Fudan.
        /// <para />
        /// Shanghai Fudan Microelectronics, PR China.
        /// </summary>
        public const int Shanghai_fudan = 29;

        /// <summary>
        /// Magellan.
        /// <para />
        /// Magellan Technology Pty Limited, Australia.
        /// </summary>
        public const int Magellan = 30;

        /// <summary>
        /// Melexis.
        /// <para />
        /// Melexis NV., Belgium.
        /// </summary>
        public const int Melexis = 31;

        /// <summary>
        /// Renesas Technology.
        /// <para />
        /// Renesas Technology Corp., Japan.
        /// </summary>
        public const int Renesas_tec = 32;

        /// <summary>
        /// Tagsys.
        /// <para />
        /// TAGSYS, France.
        /// </summary>
        public const int Tagsys = 33;

        /// <summary>
        /// Transcore.
        /// <para />
        /// Transcore, USA.
        /// </summary>
        public const int Transcore = 34;

        /// <summary>
        /// Shanghai Belling.
        /// <para />
        /// Shanghai belling corp., ltd, PR China.
        /// </summary>
        public const int Shanghai_belling = 35;

        /// <summary>
        /// Masktech.
        /// <para />
        /// MASKTECH Germany GmbH, Germany.
        /// </summary>
        public const int Masktech = 36;

        /// <summary>
        /// Innovision Research and Technology.
        /// <para />
        /// Innovision Research and Technology plc, UK.
        /// </summary>
        public const int Innovision = 37;

        /// <summary>
        /// Hitachi ULSI.
        /// <para />
        /// Hitachi ULSI Systems Co., Ltd., Japan.
        /// </summary>
        public const int Hitachi_ulsi = 38;

        /// <summary>
        /// Cypak.
        /// <para />
        /// Cypak AB, Sweden.
        /// </summary>
        public const int Cypak = 39;

        /// <summary>
        /// Ricoh.
        /// <para />
        /// Ricoh Co Ltd.,Japan.
        /// </summary>
        public const int Ricoh = 40;

        /// <summary>
        /// ASK.
        /// <para />
        /// ASK, France.
        /// </summary>
        public const int Ask = 41;

        /// <summary>
        /// Unicore Systems
        /// <para />
        /// Unicore Systems Ltd., Hungary.
        /// </summary>
        public const int Unicore = 42;

        /// <summary>
        /// Impinj.
        /// <para />
        /// Impinj, Inc. USA.
        /// </summary>
        public const int Impinj = 44;

        /// <summary>
        /// Right Plug.
        /// <para />
        /// RightPlug Alliance USA.
        /// </summary>
        public const int Rightplug = 45;

        /// <summary>
        /// Broadcom.
        /// <para />
        /// Broadcom, USA.
        /// </summary>
        public const int Broadcom = 46;

        /// <summary>
        /// MStar.
        /// <para />
        /// MStar Semiconductors, Inc, Taiwan, ROC.
        /// </summary>
        public const int Mstar = 47;

        /// <summary>
        /// EEDAR Microelectronics.
        /// <para />
        /// EEDAR Microelectronics Co., Ltd, PRC.
        /// </summary>
        public const int Eedar = 48;

        /// <summary>
        /// RFIDsec.
        /// <para />
        /// RFIDSEC, Denmark.
        /// </summary>
        public const int Rfidsec = 49;

        /// <summary>
        /// Schweizer Electronights.
        /// <para />
        /// Schweizer Electronights AG, Switzerland.
        /// </summary>
        public const int Schweizer = 50;

        /// <summary>
        /// AMIC.
        /// <para />
        /// AMIC Technology, Taiwan (Taiwan ROC).
        /// </summary>
        public const int Amic = 51;

        /// <summary>
        /// Mikron JSC.
        /// <para />
        /// Mikron JSC, Russia.
        /// </summary>
        public const int Mirkron_jsc = 52;

        /// <summary>
        /// Fraunhofer IPMS.
        /// </summary>
        public const int Fraunhofer_ipms = 53;

        /// <summary>
        /// Kovio.
        /// <para />
        /// Kovio, USA.
        /// </summary>
        public const int Kovio = 55;

        /// <summary>
        /// HMT Microelectronic.
        /// <para />
        /// HMT Microelectronic Ltd, Switzerland.
        /// </summary>
        public const int Hmt = 56;

        /// <summary>
        /// Silicon Craft.
        /// <para />
        /// SiliconCraft Technology, Taiwan (ROC).
        /// </summary>
        public const int Silicon_craft = 57;

        /// <summary>
        /// Advanced Film Device.
        /// <para />
        /// Advanced Film Device Inc., Japan.
        /// </summary>
        public const int Adv_film_dev = 58;

        /// <summary>
        /// Nitecrest.
        /// <para />
        /// Nitecrest Ltd., UK.
        /// </summary>
        public const int Nitecrest = 59;

        /// <summary>
        /// Verayo.
        /// <para />
        /// Verayo Inc., USA.
        /// </summary>
        public const int Verayo = 60;

        /// <summary>
        /// HID Global.
        /// <para />
        /// HID Global, USA.
        /// </summary>
        public const int Hid = 61;

        /// <summary>
        /// Productivity Engineering.
        /// <para />
        /// Productivity Engineering GmbH, Germany.
        /// </summary>
        public const int Prod_eng = 62;

        /// <summary>
        /// Austria Microsystems.
        /// <para />
        /// austriamicrosystems AG (reserved), Austria.
        /// </summary>
        public const int Austria_micro = 63;

        /// <summary>
        /// Gemalto.
        /// <para />
        /// Gemalto SA, France.
        /// </summary>
        public const int Gemalto = 64;

        /// <summary>
        /// Renesas Electronics.
        /// <para />
        /// Renesas Electronics Corporation, Japan.
        /// </summary>
        public const int Renesas_electr = 65;

        /// <summary>
        /// 3alogics.
        /// <para />
        /// 3alogics Co., Ltd, Korea.
        /// </summary>
        public const int Three_alogigcs = 66;

        /// <summary>
        /// Top Troniq Lianyungang.
        /// <para />
        /// Top Troniq Lianyungang Electronic Co., Ltd, PR China.
        /// </summary>
        public const int Top_troniq = 67;

        /// <summary>
        /// GenTag.
        /// <para />
        /// Gentag Inc, USA.
        /// </summary>
        public const int Gentag = 68;

        /// <summary>
        /// Invengo Information Technology.
        /// <para />
        /// Invengo Information Technology Co.Ltd, PR China.
        /// </summary>
        public const int Invengo = 69;

        /// <summary>
        /// Guangzhou Sysur Microelectronics.
        /// <para />
        /// Guangzhou SYSUR Microelectronics, Inc, PR China.
        /// </summary>
        public const int Guangzhou_sysur = 70;

        /// <summary>
        /// CEITEC.
        /// <para />
        /// CEITEC S.A., Brazil.
        /// </summary>
        public const int Ceitec = 71;

        /// <summary>
        /// Shanghai Quanray Electronics
        /// <para />
        /// Shanghai Quanray Electronics Co., Ltd., PR China.
        /// </summary>
        public const int Shanghai_quanray = 72;

        /// <summary>
        /// Media Tek.
        /// <para />
        /// MediaTek Inc, Taiwan.
        /// </summary>
        public const int Media_tek = 73;

        /// <summary>
        /// Angstrem.
        /// <para />
        /// Anangstrem PJSC, Russia.
        /// </summary>
        public const int Angstrem_pjsc = 74;

        /// <summary>
        /// Celisic.
        /// <para />
        /// Celisic Semiconductor (Hefei) Co.Ltd, PR China.
        /// </summary>
        public const int Celisic = 75;

        /// <summary>
        /// LEGIC.
        /// <para />
        /// Legic Identsystems AG, Switzerland.
        /// </summary>
        public const int Legic = 76;

        /// <summary>
        /// Balluff.
        /// <para />
        /// Balluff GmbH, Germany.
        /// </summary>
        public const int Balluff = 77;

        /// <summary>
        /// Oberthur Technologies.
        /// <para />
        /// Oberthur Technologies, France.
        /// </summary>
        public const int Oberthur = 78;

        /// <summary>
        /// Silterra.
        /// <para />
        /// Silterra Malaysia Sdn,Malaysia.
        /// </summary>
        public const int Silterra = 79;

        /// <summary>
        /// Delta.
        /// <para />
        /// DELTA Danish Electronics, Light & Acoustics.
        /// </summary>
        public const int Delta = 80;

        /// <summary>
        /// Giesecke & Devrient.
        /// <para />
        /// Giesecke & Devrient GmbH, Germany.
        /// </summary>
        public const int Giesecke_devrien = 81;

        /// <summary>
        /// Shenzhen China Resources.
        /// <para />
        /// Shenzhen China Resources Semiconductor Co., Ltd, China.
        /// </summary>
        public const int Shenzhen = 82;

        /// <summary>
        /// Shanghai Feiju.
        /// <para />
        /// Shanghai Feiju Microelectronics Co. Ltd, PR China.
        /// </summary>
        public const int Shanghai_feiju = 83;

        /// <summary>
        /// Intel.
        /// <para />
        /// Intel Corporation, USA.
        /// </summary>
        public const int Intel = 84;

        /// <summary>
        /// Microsensys.
        /// <para />
        /// Microsensys GmbH, Germany.
        /// </summary>
        public const int Microsensys = 85;

        /// <summary>
        /// Sonix Technology.
        /// <para />
        /// Sonix Technology Co., Ltd, Taiwan (ROC).
        /// </summary>
        public const int Sonix = 86;

        /// <summary>
        /// Qualcomm.
        /// <para />
        /// Qualcomm Technologies, Inc, USA.
        /// </summary>
        public const int Qualcomm = 87;

        /// <summary>
        /// Realtek.
        /// <para />
        /// Realtek Semiconductor Corporation, Taiwan.
        /// </summary>
        public const int Realtek = 88;

        /// <summary>
        /// Freevision Technologies.
        /// <para />
        /// Freevision Technologies Co., Ltd, PR China.
        /// </summary>
        public const int Freevision = 89;

        /// <summary>
        /// Giantec.
        /// <para />
        /// Giantec Semiconductor, Inc., PR.
        /// </summary>
        public const int Giantec = 90;

        /// <summary>
        /// JSC Angstrem-T.
        /// <para />
        /// JSC ANGSTREM-T, Russia.
        /// </summary>
        public const int Jsc_angstrem = 91;

        /// <summary>
        /// Starchip.
        /// <para />
        /// Starchip, Seongnam-si, Korea.
        /// </summary>
        public const int Starchip = 92;

        /// <summary>
        /// Spirtech.
        /// <para />
        /// SPIRTECH (Reserved), France.
        /// </summary>
        public const int Spirtech = 93;

        /// <summary>
        /// Gantner.
        /// <para />
        /// Gantner Electronic GmbH, Austria.
        /// </summary>
        public const int Gantner = 94;

        /// <summary>
        /// Nordic.
        /// <para />
        /// Nordic Semiconductor, Norway.
        /// </summary>
        public const int Nordic = 95;

        /// <summary>
        /// Verisiti.
        /// <para />
        /// Verisiti Microelectronics, USA.
        /// </summary>
        public const int Verisiti = 96;

        /// <summary>
        /// Wearlinks.
        /// <para />
        /// Wearlinks, United Kingdom.
        /// </summary>
        public const int Wearlinks = 97;

        /// <summary>
        /// Userstar.
        /// <para />
        /// Shanghai Ustar Information Technology Co., Ltd, PR China.
        /// </summary>
        public const int Userstar = 98;

        /// <summary>
        /// Pragmatic Semiconductor.
        /// <para />
        /// Pragmatic Semiconductor Ltd (Reserved), Cambridge, UK.
        /// </summary>
        public const int Pragmatic = 99;

        /// <summary>
        /// LSI-Tec.
        /// <para />
        /// LSI-TEC, South Korea.
        /// </summary>
        public const int Lsi_tec = 100;

        /// <summary>
        /// Tendyron.
        /// <para />
        /// Tendyron Corporation, PR China.
        /// </summary>
        public const int Tendyron = 101;

        /// <summary>
        /// Muto Smart.
        /// <para />
        /// Muto Smart Co Ltd, Y ongin, South Korea.
        /// </summary>
        public const int Muto_smart = 102;

        /// <summary>
        /// ON Semiconductor.
        /// <para />
        /// ON Semiconductor, USA.
        /// </summary>
        public const int On = 103;

        /// <summary>
        /// Tübitak BILGEM.
        /// <para />
        /// Tübitak BILGEM, Turkey.
        /// </summary>
        public const int Tuebitak_bilge = 104;

        /// <summary>
        /// Huada.
        /// <para />
        /// Huada Semiconductor Co., Ltd., PR China.
        /// </summary>
        public const int Huada = 105;

        /// <summary>
        /// SEVENEY.
        /// <para />
        /// SEVENEY Co., Ltd., PR China.
        /// </summary>
        public const int Seveney = 106;

        /// <summary>
        /// ISSM.
        /// <para />
        /// ISSM, France.
        /// </summary>
        public const int Issm = 107;

        /// <summary>
        /// Wise Security.
        /// <para />
        /// Wisesec Ltd, Israel.
        /// </summary>
        public const int Wisesec = 108;

        /// <summary>
        /// Holtek.
        /// <para />
        /// Holtek Semiconductor Inc., Taiwan.
        /// </summary>
        public const int Holtek = 126;

        /// <summary>
        /// The only constructor is private, so code outside the class can neither create an
        /// instance nor derive from it. Every member is a constant or static, so no instance is
        /// ever needed.
        /// </summary>
        private Iec7816_MfrCode()
        {
        }

        /// <summary>
        /// Returns the IEC 7816 title of a manufacturer code.
        /// </summary>
        /// <param name="mfrCode"> The manufacturer code. </param>
        /// <returns>The title as a <c>&lt;language-code&gt;:&lt;title&gt;</c> string.</returns>
        /// <exception cref="System.Exception">On any error.</exception>
        public static string toString(int mfrCode)
        {
            // The size sent to native code is read back from this builder's Capacity rather than
            // repeated as a literal, so changing 256 here keeps the two in step. With a capacity
            // of 256, the native side is told it may write up to 256 characters. How a longer
            // title is handled is left entirely to the native function.
            System.Text.StringBuilder title = new System.Text.StringBuilder(256);

            // The code is passed through unchecked, so values without a constant here, negative
            // ones included, still reach the native library. The StringBuilder is marshaled as a
            // writable character buffer that the native function fills. The capacity travels as a
            // UIntPtr to match a native size parameter; widening the non-negative int through
            // ulong loses nothing.
            int retVal = NativeMethods.nortavio_Iec7816_MfrCode_toString(mfrCode, title, new System.UIntPtr((ulong)title.Capacity));
            // Only negative results count as failure. Zero and every positive value fall through
            // to the return, so whatever a positive result means on the native side is discarded
            // here.
            if (retVal < 0)
            {
                // The exception carries both the result and the native function name. For a result
                // of -2 the message reads Unexpected return value: "-2" from native method:
                // "nortavio_Iec7816_MfrCode_toString". The exception type is internal, so callers
                // outside this library can only catch it as System.Exception, which matches the
                // documented exception.
                throw new UnexpectedReturnValueFromNativeMethodException(retVal, "nortavio_Iec7816_MfrCode_toString");
            }
            // No parsing, splitting or trimming happens here; the string is returned exactly as
            // the native side formatted it into the buffer.
            return title.ToString();
        }
    }
}
