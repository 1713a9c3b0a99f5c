/*
 * Looks up ERI vessel type codes in a fixed table and returns either a readable ship type name or
 * a matching AIS ship type number. Both public methods read the same static dictionary, which is
 * built once when the class is first used, and each does a plain exact-key lookup. When the code
 * is absent they return "-" or 0, so an unknown code yields a fallback value rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;

namespace AisPlugin.Decoder
{
    /// <summary>
    /// Class with features for decoding hex representaion ERI.
    /// </summary>
    public static class EriDecoder
    {
        /* Ship and cargo type */

        /// <summary>
        /// Structure used for saving data within dictionary.
        /// Maintains AIS code and Ship name.
        /// </summary>
        private class Eri
        {
            /// <summary>
            /// Name feeds GetShipName and AisCode feeds GetAisCode. Both are public mutable fields
            /// of a private class, so only this decoder can reach them.
            /// </summary>
            public string Name;
            public int AisCode;

            public Eri(string name, int aisCode)
            {
                this.Name = name;
                this.AisCode = aisCode;
            }
        }

        /// <summary>
        /// Keys are the decimal code values themselves, not parsed hex text, and a short argument
        /// matches an int key through implicit widening. Two ranges are held: inland types from
        /// 8000 to 8510, and sea-going and fast craft from 1500 to 1920. Each key must be unique,
        /// because the collection initializer calls Add, which throws on a duplicate and would make
        /// the class fail to initialise. Many keys share one AIS number, such as the pushtow
        /// entries, so the mapping cannot be reversed.
        /// </summary>
        private static readonly Dictionary<int, Eri> EriCodesDictionary = new Dictionary<int, Eri>() {
            {8000, new Eri("Vessel, type unknown", 99)},

            {8010, new Eri("Motor freighter", 79)},
            {8020, new Eri("Motor tanker", 89)},
            {8021, new Eri("Motor tanker, liquid cargo, type N", 80)},
            {8022, new Eri("Motor tanker, liquid cargo, type C", 80) },
            {8023, new Eri("Motor tanker, dry cargo as if liquid (e.g. cement)", 89) },
            {8030, new Eri("Container vessel", 79)},
            {8040, new Eri("Gas tanker", 80) },
            {8050, new Eri("Motor freighter, tug", 79) },
            {8060, new Eri("Motor tanker, tug", 89) },

            {8070, new Eri("Motor freighter with one or more ships alongside", 79) },
            {8080, new Eri("Motor freighter with tanker", 89) },
            {8090, new Eri("Motor freighter pushing one or more freighters", 79) },
            {8100, new Eri("Motor freighter pushing at least one tank-ship", 89) },
            {8110, new Eri("Tug, freighter", 79) },
            {8120, new Eri("Tug, tanker", 89) },
            {8130, new Eri("Tug freighter, coupled", 31) },
            {8140, new Eri("Tug, freighter/tanker, coupled", 31) },

            {8150, new Eri("Freightbarge", 99) },
            {8160, new Eri("Tankbarge", 99) },
            {8161, new Eri("Tankbarge, liquid cargo, type N", 90) },
            {8162, new Eri("Tankbarge, liquid cargo, type C", 90) },
            {8163, new Eri("Tankbarge, dry cargo as if liquid (e.g. cement)", 99) },
            {8170, new Eri("Freightbarge with containers", 89) },
            {8180, new Eri("Tankbarge, gas", 90) },

            {8210, new Eri("Pushtow, one cargo barge", 79) },
            {8220, new Eri("Pushtow, two cargo barges", 79) },
            {8230, new Eri("Pushtow, three cargo barges", 79) },
            {8240, new Eri("Pushtow, four cargo barges", 79) },
            {8250, new Eri("Pushtow, five cargo barges", 79) },
            {8260, new Eri("Pushtow, six cargo barges", 79) },
            {8270, new Eri("Pushtow, seven cargo barges", 79) },
            {8280, new Eri("Pushtow, eigth cargo barges", 79) },
            {8290, new Eri("Pushtow, nine or more barges", 79) },
            {8310, new Eri("Pushtow, one tank/gas barge", 80) },
            {8320, new Eri("Pushtow, two barges at least one tanker or gas barge", 80) },
            {8330, new Eri("Pushtow, three barges at least one tanker or gas barge", 80) },
            {8340, new Eri("Pushtow, four barges at least one tanker or gas barge", 80) },
            {8350, new Eri("Pushtow, five barges at least one tanker or gas barge", 80) },
            {8360, new Eri("Pushtow, six barges at least one tanker or gas barge", 80) },
            {8370, new Eri("Pushtow, seven barges at least one tanker or gas barge", 80) },
            {8380, new Eri("Pushtow, eight barges at least one tanker or gas barge", 80) },
            {8390, new Eri("Pushtow, nine or more barges at least one tanker or gas barge", 80) },

            {8400, new Eri("Tug, single", 52) },
            {8410, new Eri("Tug, one or more tows", 31) },
            {8420, new Eri("Tug, assisting a vessel or linked combination", 31) },
            {8430, new Eri("Pushboat, single", 99) },

            {8440, new Eri("Passenger ship, ferry, cruise ship, red cross ship", 69) },
            {8441, new Eri("Ferry", 69) },
            {8442, new Eri("Red cross ship", 58) },
            {8443, new Eri("Cruise ship", 69) },
            {8444, new Eri("Passenger ship without accomodation", 69) },

            {8450, new Eri("Service vessel, police patrol, port service", 99) },
            {8460, new Eri("Vessel, work maintainance craft, floating derrick, cable-ship, buoy-ship, dredge", 33) },
            {8470, new Eri("Object, towed, not otherwise specified", 99) },
            {8480, new Eri("Fishing boat", 30) },
            {8490, new Eri("Bunkership", 99) },
            {8500, new Eri("Barge, tanker, chemical", 80) },

            {8510, new Eri("Object, not otherwise specified", 99) },


            {1500, new Eri("General cargo Vessel maritime", 79) },
            {1510, new Eri("Unit carrier maritime", 79) },
            {1520, new Eri("bulk carrier maritime", 79) },
            {1530, new Eri("tanker", 80) },
            {1540, new Eri("liquified gas tanker", 80) },
            {1850, new Eri("pleasure craft, longer than 20 metres", 37) },
            {1900, new Eri("fast ship", 49) },
            {1910, new Eri("hydrofoil", 49) },
            {1920, new Eri("catamaran fast", 49) },
            
        };


        /// <summary>
        /// Gets ship name by hex representation of ERI code.
        /// </summary>
		/// <param name="eriCode">ERI code for decoding</param>
        /// <returns>Ship name</returns>
        public static string GetShipName(short eriCode)
        {
            // The lookup is an exact match only. 8441 returns "Ferry", while a code in a gap such
            // as 8025 is not rounded to a neighbour and returns "-". Zero and negative values
            // likewise fall through.
            Eri eri;
            return EriCodesDictionary.TryGetValue(eriCode, out eri)
                       ? eri.Name
                       : "-";
        }

        /// <summary>
        /// Gets cargo and type of ship according IALA code by hex representation of ERI code.
        /// </summary>
		/// <param name="eriCode">ERI code for decoding</param>
        /// <returns>IALA code</returns>
        public static int GetAisCode(short eriCode)
        {
            // This is the same lookup as GetShipName, but it returns the second field: 8441 gives
            // 69 and 8130 gives 31. A missing code gives 0, which no table entry uses, so 0 marks
            // an unmapped code.
            Eri eri;
            return EriCodesDictionary.TryGetValue(eriCode, out eri)
                       ? eri.AisCode
                       : 0;
        }
    }
}
