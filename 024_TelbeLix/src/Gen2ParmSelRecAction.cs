namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmSelRecAction enumeration, which is a subset of the 
    /// possible combinations
    /// </summary>
    public enum Gen2ParmSelRecAction : byte
    {
        /// <summary>
        /// SET_A_NOMATCH_SET_B and SET_SL_NOMATCH_CLR_SL
        /// </summary>
        SET_A_NOMATCH_SET_B = 0, 
        /// <summary>
        /// SET_SL_NOMATCH_CLR_SL
        /// </summary>
        SET_SL_NOMATCH_CLR_SL = 0,

        /// <summary>
        /// SET_A_NOMATCH_DO_NTHG
        /// </summary>
        SET_A_NOMATCH_DO_NTHG = 1,  
        /// <summary>
        /// SET_SL_NOMATCH_DO_NTHG
        /// </summary>
        SET_SL_NOMATCH_DO_NTHG = 1,

        /// <summary>
        /// DO_NTHG_NOMATCH_SET_B and DO_NTHG_NOMATCH_CLR_SL
        /// </summary>
        DO_NTHG_NOMATCH_SET_B_ = 2,
        /// <summary>
        /// DO_NTHG_NOMATCH_CLR_SL
        /// </summary>
        DO_NTHG_NOMATCH_CLR_SL_ = 2,

        /// <summary>
        /// SWITCH_AB_BA
        /// </summary>
        SWITCH_AB_BA = 3, 
        /// <summary>
        /// INVRT_SL_NOMATCH_SET_SL
        /// </summary>
        INVRT_SL_NOMATCH_SET_SL = 3,

        /// <summary>
        /// SET_B_NOMATCH_SET_A
        /// </summary>
        SET_B_NOMATCH_SET_A = 4, 
        /// <summary>
        /// CLR_SL_NOMATCH_SET_SL
        /// </summary>
        CLR_SL_NOMATCH_SET_SL = 4,

        /// <summary>
        /// SET_B_NOMATCH_DO_NTHG
        /// </summary>
        SET_B_NOMATCH_DO_NTHG = 5,
        /// <summary>
        /// CLR_SL_NOMATCH_DO_NTHG
        /// </summary>
        CLR_SL_NOMATCH_DO_NTHG = 5,

        /// <summary>
        /// DO_NTHG_NOMATCH_SET_A and DO_NTHG_NOMATCH_SET_SL
        /// </summary>
        DO_NTHG_NOMATCH_SET_A = 6,
        /// <summary>
        /// DO_NTHG_NOMATCH_SET_SL 
        /// </summary>
        DO_NTHG_NOMATCH_SET_SL = 6,

        /// <summary>
        /// DO_NTHG_NOMATCH_AB_BA
        /// </summary>
        DO_NTHG_NOMATCH_AB_BA = 7, 
        /// <summary>
        /// DO_NTHG_NOMATCH_INVRT_SL
        /// </summary>
        DO_NTHG_NOMATCH_INVRT_SL = 7
    };
}
