using System; 

namespace MiscUtil.Conversion
{
    /// <summary>
    /// Enum representing the endianness of a value - whether the 
    /// most significant part is stored first (BigEndian) or whether
    /// the least significant part is stored first (LittleEndian).
    /// </summary>
    public enum Endianness
    {
        /// <summary>
        /// The least significant part is stored first
        /// </summary>
        LittleEndian=0,
        /// <summary>
        /// The most significant part is stored first
        /// </summary>
        BigEndian=1
    }
}
