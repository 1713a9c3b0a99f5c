/*
 * Turns enum member names, passed as strings, into display text. DecodeNavStatus handles
 * navigation status, DecodeShipAndCargoClassification handles ship and cargo type and
 * DecodeAisClassType handles the AIS station class. Each method is a plain string switch with
 * exact, case-sensitive matching, and any name it does not list, including null, returns that
 * method's fallback text. MultiShipAndCargoConverter feeds the ship and cargo method with
 * Enum.GetName of a ShipAndCargoClassification value, so the case labels must keep matching the
 * enum's member names.
 */
using System;
namespace AisPlugin.Decoder
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls; MultiShipAndCargoConverter
    /// keeps one per converter instance.
    /// </summary>
    public class EnumDecoder
    {
        /// <summary>
        /// Mostly swaps underscores for spaces, so "Under_way_sailing" becomes "Under way sailing".
        /// Names without underscores, such as "Moored" or "Reserv1", come back unchanged.
        /// </summary>
        public string DecodeNavStatus(string data)
        {
            // A switch on a string compares with ordinal equality, so "anchored" or "Anchored " do
            // not match the "Anchored" case and fall through to the fallback below.
            switch (data)
            {
                case "Under_way_using_engine":
                    return "Under way using engine";
                case "Anchored":
                    return "Anchored";
                case "Not_under_command":
                    return "Not under command";
                case "Restricted_manoeuvrability":
                    return "Restricted manoeuvrability";
                case "Constricted_by_draught":
                    return "Constricted by draught";
                case "Moored":
                    return "Moored";
                case "Aground":
                    return "Aground";
                case "Engaged_in_fishing_operations":
                    return "Engaged in fishing operations";
                case "Under_way_sailing":
                    return "Under way sailing";
                case "High_speed_craft":
                    return "High speed craft";
                case "Wing_in_ground_effect":
                    return "wing in ground effect";
                case "Reserv1":
                    return "Reserv1";
                case "Reserv2":
                    return "Reserv2";
                case "Reserv3":
                    return "Reserv3";
                case "Reserv4":
                    return "Reserv4";
                // The explicit Not_defined case gives the same text as the fallback, so in the
                // output an unknown name cannot be told apart from Not_defined.
                case "Not_defined":
                    return "Not defined";
            }
            // Reached for null and for any name not listed. A switch on a null string matches no
            // case label, so null does not throw here.
            return "Not defined";
        }

        /// <summary>
        /// Converts the name of a ShipAndCargoClassification member into readable text, mostly by
        /// replacing underscores with spaces. For example,
        /// "Towing_length_exceeds_200m_or_breadth_exceeds_25m" becomes "Towing length exceeds 200m
        /// or breadth exceeds 25m".
        /// </summary>
        public string DecodeShipAndCargoClassification(string data)
        {
            // The names fall into single types, such as Fishing or Tug, and six families: wing in
            // ground, high speed craft, passenger, cargo, tanker and other type. Each family has
            // ten names: an all-ships name, hazardous categories A to D, and reserved or
            // no-information entries.
            switch (data)
            {
                case "Undefined":
                    return "Undefined";
                // The wing-in-ground family is the only one with five reserved names and no
                // No_additional_information name.
                case "Wing_in_ground_all_ships_of_this_type":
                    return "wing in ground all ships of this type ";
                case "Wing_in_ground_Hazardous_category_A":
                    return "wing in ground Hazardous category a";
                case "Wing_in_ground_Hazardous_category_B":
                    return "wing in ground Hazardous category b";
                case "Wing_in_ground_Hazardous_category_C":
                    return "wing in ground Hazardous category c";
                case "Wing_in_ground_Hazardous_category_D":
                    return "wing in ground Hazardous category d";
                // Reserved names keep their trailing digit in the output, so
                // Reserved_for_future_use1 to use5 stay distinct.
                case "Wing_in_ground_Reserved_for_future_use1":
                    return "Wing in ground Reserved for future use1";
                case "Wing_in_ground_Reserved_for_future_use2":
                    return "Wing in ground Reserved for future use2";
                case "Wing_in_ground_Reserved_for_future_use3":
                    return "Wing in ground Reserved for future use3";
                case "Wing_in_ground_Reserved_for_future_use4":
                    return "Wing in ground Reserved for future use4";
                case "Wing_in_ground_Reserved_for_future_use5":
                    return "Wing in ground Reserved for future use5";
                // Single types without a family prefix follow. A name that differs from these
                // labels only in case, such as Pleasure_craft, falls through to Undefined.
                case "Fishing":
                    return "Fishing";
                case "Towing":
                    return "Towing";
                case "Towing_length_exceeds_200m_or_breadth_exceeds_25m":
                    return "Towing length exceeds 200m or breadth exceeds 25m";
                case "Dredging_or_underwater_ops":
                    return "Dredging or underwater ops";
                case "Diving_ops":
                    return "Diving ops";
                case "Military_ops":
                    return "Military ops";
                case "Sailing":
                    return "Sailing";
                case "Pleasure_Craft":
                    return "Pleasure Craft";
                // Reserved1 and Reserved2 have no family prefix and are returned as they are.
                case "Reserved1":
                    return "Reserved1";
                case "Reserved2":
                    return "Reserved2";
                // The high speed craft, passenger, cargo, tanker and other type families share one
                // layout: all ships, hazardous A to D, reserved 1 to 4, then
                // No_additional_information.
                case "High_speed_craft_all_ships_of_this_type":
                    return "High speed craft all ships of this type";
                case "High_speed_craft_Hazardous_category_A":
                    return "High speed craft Hazardous category A";
                case "High_speed_craft_Hazardous_category_B":
                    return "High speed craft Hazardous category B";
                case "High_speed_craft_Hazardous_category_C":
                    return "High speed craft Hazardous category C";
                case "High_speed_craft_Hazardous_category_D":
                    return "High speed craft Hazardous category D";
                case "High_speed_craft_Reserved_for_future_use1":
                    return "High speed craft Reserved for future use1";
                case "High_speed_craft_Reserved_for_future_use2":
                    return "High speed craft Reserved for future use2";
                case "High_speed_craft_Reserved_for_future_use3":
                    return "High speed craft Reserved for future use3";
                case "High_speed_craft_Reserved_for_future_use4":
                    return "High speed craft Reserved for future use4";
                case "High_speed_craft_No_additional_information":
                    return "High speed craft No additional information";
                case "Pilot_Vessel":
                    return "Pilot Vessel";
                case "Search_and_Rescue_vessel":
                    return "Search and Rescue vessel";
                case "Tug":
                    return "Tug";
                case "Port_Tender":
                    return "Port Tender";
                case "Anti_pollution_equipment":
                    return "Anti pollution equipment";
                case "Law_Enforcement":
                    return "Law Enforcement";
                // Spare_Local_Vessel and Spare_Local_Vessel1 are separate labels with separate
                // texts, because a trailing digit is part of the match.
                case "Spare_Local_Vessel":
                    return "Spare Local Vessel";
                case "Spare_Local_Vessel1":
                    return "Spare Local Vessel1";
                case "Medical_Transport":
                    return "Medical Transport";
                // Underscores become spaces here too, and no punctuation is added, so the text
                // reads "Ship according to RR Resolution No 18".
                case "Ship_according_to_RR_Resolution_No_18":
                    return "Ship according to RR Resolution No 18";
                case "Passenger_all_ships_of_this_type":
                    return "Passenger all ships of this type";
                case "Passenger_Hazardous_category_A":
                    return "Passenger Hazardous category A";
                case "Passenger_Hazardous_category_B":
                    return "Passenger Hazardous category B";
                case "Passenger_Hazardous_category_C":
                    return "Passenger Hazardous category C";
                case "Passenger_Hazardous_category_D":
                    return "Passenger Hazardous category D";
                case "Passenger_Reserved_for_future_use1":
                    return "Passenger Reserved for future use1";
                case "Passenger_Reserved_for_future_use2":
                    return "Passenger Reserved for future use2";
                case "Passenger_Reserved_for_future_use3":
                    return "Passenger Reserved for future use3";
                case "Passenger_Reserved_for_future_use4":
                    return "Passenger Reserved for future use4";
                case "Passenger_No_additional_information":
                    return "Passenger No additional information";
                case "Cargo_all_ships_of_this_type":
                    return "Cargo all ships of this type";
                case "Cargo_Hazardous_category_A":
                    return "Cargo Hazardous category A";
                case "Cargo_Hazardous_category_B":
                    return "Cargo Hazardous category B";
                case "Cargo_Hazardous_category_C":
                    return "Cargo Hazardous category C";
                case "Cargo_Hazardous_category_D":
                    return "Cargo Hazardous category D";
                case "Cargo_Reserved_for_future_use1":
                    return "Cargo Reserved for future use1";
                case "Cargo_Reserved_for_future_use2":
                    return "Cargo Reserved for future use2";
                case "Cargo_Reserved_for_future_use3":
                    return "Cargo Reserved for future use3";
                case "Cargo_Reserved_for_future_use4":
                    return "Cargo Reserved for future use4";
                case "Cargo_No_additional_information":
                    return "Cargo No additional information";
                case "Tanker_all_ships_of_this_type":
                    return "Tanker all ships of this type";
                case "Tanker_Hazardous_category_A":
                    return "Tanker Hazardous category A";
                case "Tanker_Hazardous_category_B":
                    return "Tanker Hazardous category B";
                case "Tanker_Hazardous_category_C":
                    return "Tanker Hazardous category C";
                case "Tanker_Hazardous_category_D":
                    return "Tanker Hazardous category D";
                case "Tanker_Reserved_for_future_use1":
                    return "Tanker Reserved for future use1";
                case "Tanker_Reserved_for_future_use2":
                    return "Tanker Reserved for future use2";
                case "Tanker_Reserved_for_future_use3":
                    return "Tanker Reserved for future use3";
                case "Tanker_Reserved_for_future_use4":
                    return "Tanker Reserved for future use4";
                case "Tanker_No_additional_information":
                    return "Tanker No additional information";
                case "Other_Type_all_ships_of_this_type":
                    return "Other Type all ships of this type";
                case "Other_Type_Hazardous_category_A":
                    return "Other Type Hazardous category A";
                case "Other_Type_Hazardous_category_B":
                    return "Other Type Hazardous category B";
                case "Other_Type_Hazardous_category_C":
                    return "Other Type Hazardous category C";
                case "Other_Type_Hazardous_category_D":
                    return "Other Type Hazardous category D";
                case "Other_Type_Reserved_for_future_use1":
                    return "Other Type Reserved for future use1";
                case "Other_Type_Reserved_for_future_use2":
                    return "Other Type Reserved for future use2";
                case "Other_Type_Reserved_for_future_use3":
                    return "Other Type Reserved for future use3";
                case "Other_Type_Reserved_for_future_use4":
                    return "Other Type Reserved for future use4";
                case "Other_Type_No_additional_information":
                    return "Other Type No additional information";
            }
            // This fallback handles null, names not listed, and Enum.GetName results for numbers
            // that are not enum members, since GetName returns null for those. A
            // ShipAndCargoClassification cast from an undefined number therefore ends here as
            // "Undefined".
            return "Undefined";
        }

        /// <summary>
        /// Maps the AIS class name to a short label. Class_A and Class_B lose their prefix, ATON
        /// becomes "AtoN" and Inland is unchanged, while Base and Unknown give Czech words.
        /// </summary>
        public string DecodeAisClassType(string data)
        {
            switch (data)
            {
                case "Class_A":
                    return "A";
                case "Class_B":
                    return "B";
                case "ATON":
                    return "AtoN";
                case "Base":
                    return "základna";
                case "Unknown":
                    return "neznámá";
                case "Inland":
                    return "Inland";
            }
            // Names not listed, and null, give the same text as the Unknown case, so the output
            // cannot tell them apart from it.
            return "neznámá";
        }
    }
}
