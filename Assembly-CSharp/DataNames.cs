using System;
using System.Collections.Generic;

    /// <summary>
    /// File name des Programs. Hier werden alle Data Names gespeichert.
    /// </summary>
    public static class DataNames
    {
        /// <summary>
        /// Every per-setting file name ends in "15.arp", and changing a value here points the
        /// program at a different file, so data saved under the old name is no longer found.
        /// </summary>
        public const String pid = "pid15.arp";
        public const String un = "un15.arp";
        public const String codem = "codem15.arp"; 
        public const String nm  = "nm15.arp";
        public const String em  = "em15.arp";
        public const String ph  = "ph15.arp";
        public const String pht = "pht15.arp";        
        public const String ac  = "ac15.arp";
        public const String mcimn = "mcimn15.arp";

        /// <summary>
        /// The act and actreg files are kept apart, so each can be read, written or deleted without
        /// touching the other.
        /// </summary>
        public const String act = "act15.arp";
        public const String actreg = "actreg15.arp";

        /// <summary>
        /// Telefonmobil
        /// </summary>
        public const String tmpph = "tmpph15.arp";
        /// <summary>
        /// The tmp prefixed names keep pending phone and code values in their own files, next to
        /// the confirmed ones in ph and pht.
        /// </summary>
        public const String tmpphreg = "tmpphreg15.arp";
        public const String tmpcodereg = "tmpcodereg15.arp"; 

   
        public const String ppnt = "ppnt15.arp";       
        public const String ppnte = "ppnte15.arp";

        public const String tmpem = "tmpem15.arp";

        /// <summary>
        /// Master Client lastsynctimes  -> MasterClientLocationObjectTimes
        /// </summary>
        public const String mcl = "mcl15.arp"; 

        /// <summary>
        /// MasterTimeGenerationList ->LastSyncGeneratedIdList
        /// </summary>
        public const String mtg = "mtg15.arp";

        /// <summary>
        /// OldCreateSyncTimestamp
        /// </summary>
        public const String cst = "cst15.arp";

        /// <summary>
        /// DataTimeNow
        /// </summary>
        public const String dtN = "dtN1515.arp";

        /// <summary>
        /// LastSyncIdTimeStamp
        /// </summary>
        public const String lstserv = "lstserv15.arp";
        public const String md = "md15.arp";

        public const String ins = "ins15.arp";

        /// <summary>
        /// The value begins with a capital letter; on a case-sensitive file system Log15.arp and
        /// log15.arp are different files.
        /// </summary>
        public const String Log = "Log15.arp";

        public const String stv = "stv15.arp";

        /// <summary>
        /// Comupter Namen der Versionen
        /// </summary>
        public const String cmpv = "cmpv15.arp";
        public const String clk = "clk15.arp";

        /// <summary>
        /// SortByNameSortByInsire
        /// </summary>
        public const String pkgins = "pkgins15.arp";

        /// <summary>
        /// vidadvi and vidadv differ by only one letter, so mixing them up would read or write the
        /// other file without any error.
        /// </summary>
        public const String vidadvi = "vidadvi15.arp";
        public const String vidadv = "vidadv15.arp";

        #region biggest Data Names

        /// <summary>
        /// Темы/Theme.
        /// </summary>
        public const string tm = "tm.arp";
        /// <summary>
        /// Диалоги/dialogs.
        /// </summary>
        public const string dln = "dln.arp";

        /// <summary>
        /// News  Content. Новости
        /// </summary>
        public const string nct = "nct.arp";
        /// <summary>
        /// News Brief Content.
        /// </summary>
        public const string bnct = "bnct.arp";
        public const string dncty = "dncty.arp";
        public const string dnctn = "dnctn.arp";
        /// <summary>
        /// The tmn name uses the 15 suffix, unlike the tm name above it.
        /// </summary>
        public const string tmn = "tmn15.arp";

        public const string notilog = "notilog15.arp";

        public const string flFirstT = "flFirstT15.arp";

        public const string stsync = "stsync15.arp"; 

     
        /// <summary>
        /// DateLastInsertwhichwasNotDelivered Item ID.  DLingw.
        /// 
        /// </summary>
        public const string dlingw = "dlingw15.arp";

        public const string apid = "apid15.arp";

        /// <summary>
        /// Last Time reset of package ids were deleted 
        /// </summary>
        public const string ltmrop = "ltmrop15.arp"; 
        /// <summary>
        /// The ltmrop and ldtrop names differ by one letter and are two separate files.
        /// </summary>
        public const string ldtrop = "ldtrop15.arp";

        /// <summary>
        /// nei supports comp 
        /// </summary>
        public const string nsc = "nsc15.arp";

        /// <summary>
        /// List of inserttimes to synchorize with  
        /// </summary>
        public const string lsttm = "lsttm15.arp";

        public const string notiDlv = "notiDlv15.arp";

        public const string rnid = "rnid15.arp";

        /// <summary>
        /// List when the time stamps were synxchronized last
        /// </summary>
        public const string lsrop = "lsrop15.arp";


        #region VALIDATION

        /// <summary>
        /// Validation image Id. Validation id.  in word text
        /// </summary>
        public const string lv = "lv15.arp";

        /// <summary>
        /// Validation image Id. Validation id.  in word text
        /// </summary>
        public const string lvm = "lvm15.arp";

        /// <summary>
        /// Last termin validation date.
        /// </summary>
        public const string lvd = "lvd15.arp";


        /// <summary>
        /// validation image and id to find in words.
        /// </summary>
        public const string lvl = "lvl15.arp";


        /// <summary>
        /// validation image and id to find in words.
        /// </summary>
        public const string lvlm = "lvlm15.arp";


        /// <summary>
        /// The dling value lacks the trailing w of dlingw, so the two constants name two separate
        /// files.
        /// </summary>
        public const string dling = "dling15.arp";

        public const string lvdlast = "lvdlast15.arp";

        public const string sh = "sh15.arp";

        public const string dlna = "dlna15.arp";


        #region optional
        /// <summary>
        /// Validation correct number. Validation id.  in word text
        /// </summary>
        public const string lvo = "lvo15.arp";

        /// <summary>
        /// Validation correct number. Validation id.  in word text
        /// </summary>
        public const string lvoi = "lvoi15.arp";
        #endregion

        #endregion VALIDATION

        /// <summary>
        /// записан ли рецепт/ wether that ticket was issued 
        /// </summary>
        public const string lstrect = "lstrect15.arp";

        public const string vidState = "vidState15.arp";

        public const string nas = "nas15.arp";

        public const string nrc = "nrc15.arp";


        /// <summary>
        /// Last Sync form servers if that record was issued
        /// </summary>
        public const string lstsnr = "lstsnr15.arp";

        public const string lstSync = "lstSync15.arp";

        public const string crbr = "crbr15.arp";
        public const string lto = "lto15.arp";


        public const string sip = "sip15.arp";

        /// <summary>
        /// This value ends in "5.arp" rather than "15.arp", so it breaks the suffix pattern the
        /// other names follow.
        /// </summary>
        public const string eawpi = "eawpi5.arp";

        /// <summary>
        /// Names differing only in case, such as rgcCo next to the other constants, clash on a
        /// case-insensitive file system only when the strings match ignoring case, so new names
        /// should be checked against all existing ones that way.
        /// </summary>
        public const string rgcCo = "rgcCo15.arp";
        public const string rgcPh = "rgcPh15.arp";

        #endregion biggest Dat
    }
