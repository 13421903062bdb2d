/*
 * Response holding a list of past draw results. Each row gives the result text, the draw time and
 * name, a multiplier held as text, and one hundred further string fields numbered R_00 to R_99.
 * The same row type backs GetGameDetails_Response.OldResultList, and GetResult_Response repeats
 * the same hundred fields flat on itself, so the two sets stay in step only if they are edited
 * together.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class GetRecentResult_Response : ResponseBase
    {
        /// <summary>
        /// Spelled datalist in lowercase, while DrawTimeList_Response spells its list Datalist, so
        /// code that reads both types must use each spelling as declared. With no initializer, the
        /// list is null until something assigns it, not empty.
        /// </summary>
        public List<RecentResultList> datalist { get; set; }

        /// <summary>
        /// Nested, so other types refer to it as GetRecentResult_Response.RecentResultList, as
        /// GetGameDetails_Response does for OldResultList.
        /// </summary>
        public class RecentResultList
        {
            #region Properties

            /// <summary>
            /// The result is a string, not a number, so any arithmetic or numeric ordering on it
            /// needs parsing first.
            /// </summary>
            public string Result { get; set; }

            public DateTime DrawTime { get; set; }

            public string DrawName { get; set; }

            /// <summary>
            /// Also text, like JackpotMultiply in the result and spin responses, so it must be
            /// parsed before it is used as a number.
            /// </summary>
            public string Multiply { get; set; }

            /// <summary>
            /// The numbered fields use two-digit suffixes from 00 to 99, so position 7 is R_07 and
            /// position 42 is R_42, and code that builds these names from an index must pad it to
            /// two digits. Each field is a string and stays null unless set.
            /// </summary>
            public string R_00 { get; set; }

            public string R_01 { get; set; }

            public string R_02 { get; set; }

            public string R_03 { get; set; }

            public string R_04 { get; set; }

            public string R_05 { get; set; }

            public string R_06 { get; set; }

            public string R_07 { get; set; }

            public string R_08 { get; set; }

            public string R_09 { get; set; }

            public string R_10 { get; set; }

            public string R_11 { get; set; }

            public string R_12 { get; set; }

            public string R_13 { get; set; }

            public string R_14 { get; set; }

            public string R_15 { get; set; }

            public string R_16 { get; set; }

            public string R_17 { get; set; }

            public string R_18 { get; set; }

            public string R_19 { get; set; }

            public string R_20 { get; set; }

            public string R_21 { get; set; }

            public string R_22 { get; set; }

            public string R_23 { get; set; }

            public string R_24 { get; set; }

            public string R_25 { get; set; }

            public string R_26 { get; set; }

            public string R_27 { get; set; }

            public string R_28 { get; set; }

            public string R_29 { get; set; }

            public string R_30 { get; set; }

            public string R_31 { get; set; }

            public string R_32 { get; set; }

            public string R_33 { get; set; }

            public string R_34 { get; set; }

            public string R_35 { get; set; }

            public string R_36 { get; set; }

            public string R_37 { get; set; }

            public string R_38 { get; set; }

            public string R_39 { get; set; }

            public string R_40 { get; set; }

            public string R_41 { get; set; }

            public string R_42 { get; set; }

            public string R_43 { get; set; }

            public string R_44 { get; set; }

            public string R_45 { get; set; }

            public string R_46 { get; set; }

            public string R_47 { get; set; }

            public string R_48 { get; set; }

            public string R_49 { get; set; }

            public string R_50 { get; set; }

            public string R_51 { get; set; }

            public string R_52 { get; set; }

            public string R_53 { get; set; }

            public string R_54 { get; set; }

            public string R_55 { get; set; }

            public string R_56 { get; set; }

            public string R_57 { get; set; }

            public string R_58 { get; set; }

            public string R_59 { get; set; }

            public string R_60 { get; set; }

            public string R_61 { get; set; }

            public string R_62 { get; set; }

            public string R_63 { get; set; }

            public string R_64 { get; set; }

            public string R_65 { get; set; }

            public string R_66 { get; set; }

            public string R_67 { get; set; }

            public string R_68 { get; set; }

            public string R_69 { get; set; }

            public string R_70 { get; set; }

            public string R_71 { get; set; }

            public string R_72 { get; set; }

            public string R_73 { get; set; }

            public string R_74 { get; set; }

            public string R_75 { get; set; }

            public string R_76 { get; set; }

            public string R_77 { get; set; }

            public string R_78 { get; set; }

            public string R_79 { get; set; }

            public string R_80 { get; set; }

            public string R_81 { get; set; }

            public string R_82 { get; set; }

            public string R_83 { get; set; }

            public string R_84 { get; set; }

            public string R_85 { get; set; }

            public string R_86 { get; set; }

            public string R_87 { get; set; }

            public string R_88 { get; set; }

            public string R_89 { get; set; }

            public string R_90 { get; set; }

            public string R_91 { get; set; }

            public string R_92 { get; set; }

            public string R_93 { get; set; }

            public string R_94 { get; set; }

            public string R_95 { get; set; }

            public string R_96 { get; set; }

            public string R_97 { get; set; }

            public string R_98 { get; set; }

            /// <summary>
            /// R_99 is the last field and there is no R_100, so an index past 99 has no matching
            /// field.
            /// </summary>
            public string R_99 { get; set; }

            #endregion
        }
    }
}
