/*
 * Defines the numeric vocabulary for vehicle-bus telemetry parameters: which parameter is meant,
 * how its raw value is typed, and what unit it is measured in. The three enums are independent
 * value lists that the marshaled structures in this namespace pass as 4-byte integers, so member
 * values must stay stable.
 */
namespace Symbol.Telemetry
{
    /// <summary>
    /// Identifiers are sparse hexadecimal codes rather than a running sequence, so they cannot
    /// serve as array indexes or be walked by adding one.
    /// </summary>
    public enum VBUS_TPARAM_ID
    {
        /// <summary>
        /// Zero is the enum's default value, so an uninitialized identifier field reads as invalid.
        /// </summary>
        TPID_INVALID_ID = 0,
        TPID_ABS_CONTROL_STATUS_1 = 0x3101,
        TPID_THROTTLE_POSITION = 0x3301,
        TPID_SERVICE_BRAKE_SWITCH = 0x4101,
        TPID_IGNITION_STATUS = 0x4201,
        TPID_PARKING_BRAKE_SWITCH = 0x4601,
        TPID_ROAD_SPEED = 0x5400,
        TPID_CRUISE_CONTROL_SWITCH = 0x5501,
        TPID_BRAKES_SWITCH = 0x5520,
        TPID_CLUTCH_STATUS = 0x5540,
        TPID_CRUISE_CONTROL_SET_SPEED = 0x5600,
        TPID_ACCELERATOR_PEDAL_POS = 0x5b00,
        TPID_ENGINE_LOAD = 0x5c00,
        TPID_ENGINE_OIL_PRESSURE = 0x6400,
        TPID_BOOST_PRESSURE = 0x6600,
        TPID_ENGINE_COOLANT_TEMPERATURE = 0x6e00,
        TPID_ENGINE_RETARDER_STATUS = 0x7980,
        TPID_ATC_ASR_STATUS = 0x9740,
        TPID_TRANSMISSION_RANGE_SELECTED = 0xa200,
        TPID_TRANSMISSION_RANGE_ATTAINED = 0xa300,
        TPID_BATTERY_VOLTAGE = 0xa800,
        TPID_ENGINE_OIL_TEMPERATURE = 0xaf00,
        TPID_TRANSMISSION_OIL_TEMPERATURE = 0xb100,
        TPID_FUEL_RATE = 0xb700,
        TPID_INSTANTANEOUS_FUEL_ECONOMY = 0xb800,
        TPID_AVERAGE_FUEL_ECONOMY = 0xb900,
        TPID_ENGINE_RPM = 0xbe00,
        TPID_TRANSMITTER_DIAGNOSTIC_TABLE = 0xC100,
        TPID_TRANSMITTER_DIAGNOSTIC_CODE = 0xC200,
        TPID_VEHICLE_ID_NUMBER = 0xED00,
        TPID_VEHICLE_GLOBAL_POSITION = 0xEF00,
        TPID_TOTAL_DISTANCE = 0xF500
    }

    /// <summary>
    /// Types fall into two ranges. Values up to 0xFF carry the J1587 group and values from 0x100 to
    /// 0x1FF carry the J1939 group, and each range ends in a raw-message member followed by a
    /// last-available marker one above it.
    /// </summary>
    public enum VBUS_TPARAM_TYPE
    {
        /// <summary>
        /// Zero doubles as the default, so an unset type reads as not supported.
        /// </summary>
        TPARAM_NOT_SUPPORTED = 0,

        TPARAM_BIT_MASK = 1,
        TPARAM_USHORT_INT = 2,
        TPARAM_SHORT_INT = 3,
        TPARAM_UINT = 4,
        TPARAM_INT = 5,
        TPARAM_ULONG = 6,
        TPARAM_LONG = 7,
        TPARAM_ASCII_127 = 8,
        TPARAM_FLOAT = 9,
        TPARAM_DOUBLE = 10,

        TPARAM_J1587_RAW_MSG = 0xFE,
        TPARAM_LAST_AVAILABLE_J1587_TYPE = 0xFF,

		//J1939 Params
		TPARAM_1BYTE_STATUS = 0x100, 
        TPARAM_2BYTES_STATUS = 0x101,
		TPARAM_SHORT_MEASURED = 0x104,
        TPARAM_INT_MEASURED = 0x105,
        TPARAM_LONG_MEASURED = 0x106,
        TPARAM_ASCII_MEASURED = 0x10E,

        TPARAM_J1939_RAW_MSG = 0x1FE,
        TPARAM_LAST_AVAILABLE_J1939_TYPE = 0x1FF
    }

    /// <summary>
    /// Units are grouped by category in blocks that start at multiples of ten. A member without an
    /// initializer takes the previous value plus one, so COUNT_UOM is 2, INCH_UOM is 11 and
    /// CELSIUIS_UOM is 81.
    /// </summary>
    public enum VBUS_TPARAM_UOM /* Unit Of Measurement */
    {
        /*
        * UOMs for categories : Percentage, Count or Time, Distance, Distance 
        *                       per Time, Energy Economy, Fuel Rate, Mass, 
        *                       Mass per Time, Pressure, Temperature,  
        *                       Torque, Volume, Volume per Time, Volume per 
        *                       Distance, Power, Area
        */
        NOT_APPLICABLE_UOM = 0,

        PERCENTS_UOM = 1,
        COUNT_UOM,
        LEVEL_UOM,
        STEP_UOM,
        RATIO_UOM,

        //J1587 Specific
        MILIMETRE_UOM = 10,
        INCH_UOM,
        YARD_UOM,
        FOOT_UOM,
        METRE_UOM,
        KILOMETRE_UOM,
        MILE_UOM,

        SQR_MILIMETRE_UOM = 20,
        SQR_INCH_UOM,
        SQR_METRE_UOM,

        LITRE_UOM = 30,
        PINT_UOM,
        GALLON_UOM,
        CUBE_METRE_UOM,

        DEGREE_UOM = 40,

        KILOGRAM_UOM    = 50,
        POUND_UOM,

        //J1587 Specific
        MILISEC_UOM     = 60,
        SECOND_UOM,
        MINUTE_UOM,
        HOUR_UOM,
        DAY_UOM,
        WEEK_UOM,
        MONTH_UOM,
        YEAR_UOM,

        FAHRENHEIT_UOM  = 80,
        CELSIUIS_UOM,
        KELVIN_UOM,
        
        KMH_UOM     = 90,
        MPH_UOM,
        RPM_UOM,

        GRAVITY_UOM     = 100,

        POUND_FORCE_UOM = 110,
        NEWTON_UOM,     //J1939

        POUND_SQR_INCH_UOM  = 120,
        KILOPASCAL_UOM,
        MEGAPASCAL_UOM,
        POUND_FORCE_INCH_UOM,

        AMPERE_UOM = 140,
        NEWTON_METRE_UOM = 150,        
        POUND_FORCE_FOOT_UOM,

        WATT_UOM = 160,
        HORSEPOWER_UOM,
        KILOWATT_UOM,

        KWATT_HOUR_UOM = 170,
        HORSEPOWER_HOUR_UOM,

        VOLT_UOM = 180,

        KWATTHOUR_LITRE_UOM = 190,
        HORSEPOWERHOUR_GALLON_UOM,

        /// <summary>
        /// KILOGRAM_MIN_UOM becomes 201, and POUND_HOUR_UOM is pinned to 202 so the per-minute and
        /// per-hour mass rates share the 200 block without colliding.
        /// </summary>
        POUND_MIN_UOM = 200,
        KILOGRAM_MIN_UOM,

        POUND_HOUR_UOM = 202,
        KILOGRAM_HOUR_UOM,
        
        LITRE_SECOND_UOM = 210,
        GALLON_SECOND_UOM,
        LITRE_HOUR_UOM,
        GALLON_HOUR_UOM,

        METRE_POUND_UOM =  220,
        KILOMETRE_KILOGRAM_UOM,

        KILOMETRE_LITRE_UOM = 230,
        MILE_GALLON_UOM,

        OHM_UOM = 240,
        MEGAOHM_UOM,

        PULSE_KILOMETRE_UOM = 250,
        PULSE_MILE_UOM,

        /// <summary>
        /// Sits one above the highest unit, PULSE_MILE_UOM at 251, and marks the end of the list.
        /// </summary>
        VBUS_LAST_AVAILABLE_UOM = 252
    }
}
