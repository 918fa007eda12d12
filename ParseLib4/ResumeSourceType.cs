/*
 * Enumerates resume source kinds, numbered consecutively from 1.
 */
namespace ParseLib4 {
    #region ResumeSourceType

    public enum ResumeSourceType {
        /// <summary>
        /// Starting at 1 leaves the default zero matching no member.
        /// </summary>
        ZhiLian = 1,
        QianCheng,
        LiePin,
        ChinaHR,
        LaGou,
        ZhouBoTong,
        Unhandled
    }
    #endregion
}
