/*
 * Holds one board stone's state (position, flag, temporary flag, move number, colour and infection
 * count) and copies it or moves it over the network. Read and Write use the same field order:
 * position, flag, tmpFlag, number, colour. Infection is not sent, so a stone built by Read has
 * infection 0, while clone keeps it.
 */
using System;
using System.Linq;

namespace Weiqi.Board
{
    public class Stone
    {
        // value
        private BoardPosition position;
        private StoneFlag flag;
        private StoneTmpFlag tmpFlag;
        private int number;
        private StoneColor color;
        private int infection;

        // clone
        public Stone clone()
        {
            // Builds a fresh BoardPosition from X and Y, so position must be set before calling
            // clone or the read of this.position throws.
            return new Stone()
            {
                position = new BoardPosition(this.position.X, this.position.Y),
                flag = this.flag,
                tmpFlag = this.tmpFlag,
                number = this.number,
                color = this.color,
                infection = this.infection
            };
        }//clone()
        // read from network adapter
        public static Stone Read(netclient.JServerReader reader)
        {
            // Reads in the exact order Write writes, so the two must change together. Number comes
            // from a 16-bit field.
            return new Stone()
            {
                position = BoardPosition.Read(reader),
                flag = (StoneFlag)reader.ReadSbyte(),
                tmpFlag = (StoneTmpFlag)reader.ReadSbyte(),
                number = reader.ReadShort(),
                color = (StoneColor)reader.ReadSbyte()
            };
        }//Read()
        // write to network adapter
        public static void Write(netclient.JServerWriter writer, Stone b)
        {
            BoardPosition.Write(writer, b.position);
            writer.Write((sbyte)b.flag);
            writer.Write((sbyte)b.tmpFlag);
            // Number is cast to 16 bits, so only values from -32768 to 32767 come back unchanged
            // on Read.
            writer.Write((Int16)b.number);
            writer.Write((sbyte)b.color);
        }//Write()
        // construct
        public Stone()
        {
        }//construct()
        /// <summary>
        /// Only colour and position are set. Flag, temporary flag, number and infection keep their
        /// default values.
        /// </summary>
        public Stone(StoneColor color, BoardPosition position)
        {
            this.color = color;
            this.position = position;
        }//construct()

        // method
        public static bool IsInfectionFlag(StoneFlag flag)
        {
            // Depends on the enum's numeric order. Any flag whose value lies between BLACK_EMPTY
            // and WHITE_EMPTY_UNKNOWN_4, both ends included, counts as an infection flag.
            if (flag >= StoneFlag.BLACK_EMPTY
                && flag <= StoneFlag.WHITE_EMPTY_UNKNOWN_4)
            {
                return true;
            }//if()
            return false;
        }//IsInfectionFlag()

        public static bool IsColorStone(StoneColor color)
        {
            // Only Black and White give true. Every other StoneColor value gives false.
            if (color == StoneColor.Black || color == StoneColor.White)
            {
                return true;
            }//if()
            return false;
        }//IsColorStone()


        // encapsulation
        public StoneColor Color
        {
            get { return color; }
            set { color = value; }
        }//Color
        public int Number
        {
            get { return number; }
            set { number = value; }
        }//Number
        public int Infection
        {
            get { return infection; }
            set { infection = value; }
        }//Infection
        public StoneTmpFlag TmpFlag
        {
            get { return tmpFlag; }
            set { tmpFlag = value; }
        }//TmpFlag
        public StoneFlag Flag
        {
            get { return flag; }
            set { flag = value; }
        }//Flag
        public BoardPosition Position
        {
            get { return position; }
            set { position = value; }
        }//Position

    }//class Stone


}//namespace Weiqi.Board
