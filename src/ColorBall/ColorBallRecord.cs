/*
 * Stores a color-ball game as an initial board plus an ordered list of steps. A cursor
 * (recordPoint) moves back and forth through the steps, and the board at the cursor is rebuilt by
 * replaying the steps up to it. Most data types have paired serializers for two formats. The
 * lowercase ones use BinaryReader/BinaryWriter for files, and the capitalized ones use the
 * netclient reader/writer, mostly sending bytes as sbytes. Each reader must consume fields in
 * exactly the order its writer emits them. ColorBallRule supplies the board size and the adjacency
 * type, which BoardPosition and BoardPositionGroup use for neighbor tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ColorBall
{
    /// <summary>
    /// Pairs a grade with the mode it was earned in; on the network it is sent as one sbyte for the
    /// mode, an int for the score, then the time.
    /// </summary>
    public class Grade2
    {
        public Grade g;
        public ColorBallMode type;

        /// <summary>
        /// Reads the mode, score and time in the same order Write emits them, so the two must
        /// change together.
        /// </summary>
        public static Grade2 Read(netclient.JServerReader jreader)
        {
            Grade2 g2 = new Grade2();
            g2.type = (ColorBallMode)jreader.ReadSbyte();
            g2.g = new Grade();
            g2.g.grade = jreader.ReadInt();
            g2.g.time = jreader.ReadDateTime();
            return g2;
        }

        public static void Write(netclient.JServerWriter jwriter, Grade2 g2)
        {
            jwriter.Write((sbyte)g2.type);
            jwriter.Write(g2.g.grade);
            jwriter.Write(g2.g.time);
        }
    }

    /// <summary>
    /// A score and the moment it was recorded; time starts as default(DateTime) until set.
    /// </summary>
    public class Grade
    {
        public int grade = 0;
        public DateTime time = new DateTime();

        /// <summary>
        /// Reads and writes the same grade field, so the two stay in step.
        /// </summary>
        public int Digit
        {
            get
            { return grade; }
            set
            { grade = value; }
        }

        /// <summary>
        /// Read-only and formatted with the current culture's short date pattern, so the time of
        /// day is dropped.
        /// </summary>
        public string Time
        {
            get
            { return time.ToShortDateString(); }
        }
    }

    /// <summary>
    /// The initial board (initBalls, initFutureBalls) is never changed by stepping; getBoardData
    /// rebuilds the current board from it on every call.
    /// </summary>
    public class ColorBallRecord
    {
        public LinkedList<BallData> initBalls = new LinkedList<BallData>();
        public LinkedList<BallData> initFutureBalls = new LinkedList<BallData>();
        /// <summary>
        /// recordPoint is the index of the last applied step, in the range -1 to steps.Count - 1;
        /// -1 means no step is applied and only the initial board is shown.
        /// </summary>
        LinkedList<ColorBallStep> steps = new LinkedList<ColorBallStep>();
        public ColorBallRule rule = null;
        int recordPoint = -1;

        /// <summary>
        /// Starts with Rule1, the 5x5 preset; both Read paths build through this constructor and
        /// then replace the rule.
        /// </summary>
        public ColorBallRecord()
        {
            rule = ColorBallRule.Rule1;
        }

        public ColorBallRecord(ColorBallRule rule)
        {
            this.rule = rule;
        }

        /// <summary>
        /// At the end of the list the step is appended. Otherwise every step after the cursor is
        /// dropped before appending. Example: 5 steps, recordPoint 2, so steps 0 to 2 are copied,
        /// the new step becomes index 3, and recordPoint becomes 3.
        /// </summary>
        public void insertStep(ColorBallStep step)
        {
            if (recordPoint + 1 == steps.Count)
            {
                steps.AddLast(step);
                recordPoint++;
                return;
            }
            LinkedList<ColorBallStep> list = new LinkedList<ColorBallStep>();
            int i = -1;
            foreach (ColorBallStep temp in steps)
            {
                if (i == recordPoint) 
                    break;
                i++;
                list.AddLast(temp);
            }
            list.AddLast(step);
            steps = list;
            recordPoint = steps.Count - 1;
        }

        public void nextToEnd()
        {
            recordPoint = steps.Count -1;
        }

        /// <summary>
        /// Stops at the first step that cannot be taken; with 3 steps left it advances 3 and still
        /// returns false.
        /// </summary>
        public bool next5()
        {
            for (int i = 0; i < 5; i++)
            {
                if (!next()) return false;
            }
            return true;
        }

        public bool next()
        {
            if (recordPoint + 1 < steps.Count)
            {
                recordPoint++;
                return true;
            }
            else
                return false;
        }

        public void prevToBegin()
        {
            recordPoint = -1;
        }

        /// <summary>
        /// Like next5 in reverse; a partial move back still returns false.
        /// </summary>
        public bool prev5()
        {
            for (int i = 0; i < 5; i++)
            {
                if (!prev()) return false;
            }
            return true;
        }

        public bool prev()
        {
            if (recordPoint > -1)
            {
                recordPoint--;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only the initial balls are checked, so a record whose steps exist but whose initBalls is
        /// empty still counts as empty.
        /// </summary>
        public bool isEmpty()
        {
            if (initBalls.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Places the on-board initial balls, then replays steps with index 0 to recordPoint. Every
        /// step before the cursor is applied in full, including clearing lines. The step at the
        /// cursor also fills selected, dest and path for display, and its clears are found but not
        /// performed.
        /// </summary>
        public BoardData getBoardData()
        {
            BoardData data = new BoardData(rule);
            foreach (BallData ball in initBalls)
            {
                if (!onBoard(ball.x, ball.y))
                    continue;
                data.ballColor[ball.x, ball.y] = ball.color;
                data.createFlag[ball.x, ball.y] = true;
            }
            // The record's own list is assigned, not a copy, so changes made through the returned
            // board reach initFutureBalls.
            data.futureBalls = initFutureBalls;

            // Index i is raised before each step is handled. With recordPoint 1, steps 0 and 1 run
            // and the loop breaks on step 2; with recordPoint -1 it breaks at once.
            int i = -1;
            foreach (ColorBallStep step in steps)
            {               
                 if (recordPoint == i)
                     break;
                 i++;

                 // Steps with a missing or off-board move are skipped but still use up an index,
                 // so the cursor position stays aligned with the list.
                 if (step.move == null || step.move.source == null || step.move.dest == null
                     || !onBoard(step.move.source.x, step.move.source.y)
                     || !onBoard(step.move.dest.x, step.move.dest.y))
                     continue;

                 // Transform steps hand both positions to data.transform and skip the move,
                 // new-ball and clearing logic below.
                 if (step.type == ColorBallStepType.Transform)
                 {
                     data.transform(step.move.source, step.move.dest);
                     continue;
                 }

                 // Clearing the create flags before this step's new balls are placed leaves only
                 // those balls flagged. The path is computed while the ball still sits on the
                 // source cell.
                 if (recordPoint == i)
                 {
                     data.clearCreateFlag();
                     data.selected = new BoardPosition(step.move.source.x, step.move.source.y);
                     data.dest = new BoardPosition(step.move.dest.x, step.move.dest.y);
                     data.path = data.getBeMovedPath();
                 }
                 // Color 0 marks an empty cell, so the source is emptied after its color is copied
                 // to the destination.
                 data.ballColor[step.move.dest.x, step.move.dest.y] = data.ballColor[step.move.source.x, step.move.source.y];
                 data.ballColor[step.move.source.x, step.move.source.y] = 0;
                 foreach (BallData ball in step.newBalls)
                 {
                     if (!onBoard(ball.x, ball.y))
                         continue;
                     data.ballColor[ball.x, ball.y] = ball.color;
                     data.createFlag[ball.x, ball.y] = true;
                     // The preview is replaced only inside this loop, so a step with no on-board
                     // new balls keeps the previous step's preview.
                     data.futureBalls = step.futureBalls;
                 }
                
                 // At the cursor only findDel runs; del is left out, so what it marks stays on the
                 // board.
                 if (recordPoint == i)
                     data.findDel(rule.Del);
                 else
                 {
                     data.findDel(rule.Del);
                     data.del();
                 }

                
            }
            // Ensures callers always get a list even if a step or the initial record supplied
            // null.
            if (data.futureBalls == null)
                data.futureBalls = new LinkedList<BallData>();
            return data;
        }

        /// <summary>
        /// Coordinates are bytes and cannot be negative, so only the upper bounds are checked.
        /// </summary>
        private bool onBoard(byte x, byte y)
        {
            return x < rule.Width && y < rule.Height;
        }

        /// <summary>
        /// Network layout: rule, then a count and balls for initBalls, a count and balls for
        /// initFutureBalls, and a count and steps; Read expects this same order.
        /// </summary>
        public static void Write(ColorBallRecord r, netclient.JServerWriter writer)
        {
            ColorBallRule.Write(r.rule, writer);
            int count = r.initBalls.Count;
            writer.Write(count);
            foreach (BallData ball in r.initBalls)
            {
                BallData.Write(ball, writer);
            }

            count = r.initFutureBalls.Count;
            writer.Write(count);
            foreach (BallData ball in r.initFutureBalls)
            {
                BallData.Write(ball, writer);
            }

            count = r.steps.Count;
            writer.Write(count);
            foreach (ColorBallStep data in r.steps)
            {
                ColorBallStep.Write(data, writer);
            }
        }

        /// <summary>
        /// Writes the same layout as Write in the file format; the writer is closed before the
        /// stream it wraps.
        /// </summary>
        public static void saveToFile(ColorBallRecord r, string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);

            ColorBallRule.write(r.rule, bw);

            int count = r.initBalls.Count;
            bw.Write(count);
            foreach (BallData ball in r.initBalls)
            {
                BallData.write(ball, bw);
            }

            count = r.initFutureBalls.Count;
            bw.Write(count);
            foreach (BallData ball in r.initFutureBalls)
            {
                BallData.write(ball, bw);
            }

            count = r.steps.Count;
            bw.Write(count);
            foreach (ColorBallStep data in r.steps)
            {
                ColorBallStep.write(data, bw);
            }
            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Starts from a default record. If any field fails to read, the exception is caught and
        /// whatever was read so far is returned.
        /// </summary>
        public static ColorBallRecord Read(netclient.JServerReader reader)
        {
            ColorBallRecord record = new ColorBallRecord();

            try
            {
                // ColorBallRule.Read returns null when its own read fails, and that null replaces
                // the default rule.
                record.rule = ColorBallRule.Read(reader);
                int count = reader.ReadInt();
                for (int i = 0; i < count; i++)
                    record.initBalls.AddLast(BallData.Read(reader));
                count = reader.ReadInt();
                for (int i = 0; i < count; i++)
                    record.initFutureBalls.AddLast(BallData.Read(reader));
                count = reader.ReadInt();
                for (int i = 0; i < count; i++)
                    record.steps.AddLast(ColorBallStep.Read(reader));
                // Puts the cursor on the last step, so a fully loaded record shows its final
                // board; if reading stops earlier, recordPoint stays -1.
                record.recordPoint = count - 1;
            }
            catch (Exception e)
            {
            }

            return record;
        }

        /// <summary>
        /// File counterpart of Read with the same layout, the same catch-all handling and the same
        /// cursor placement.
        /// </summary>
        public static ColorBallRecord readFromFile(string filename)
        {
            ColorBallRecord record = new ColorBallRecord();
            FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            try
            {
                record.rule = ColorBallRule.read(br);
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                    record.initBalls.AddLast(BallData.read(br));
                count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                    record.initFutureBalls.AddLast(BallData.read(br));
                count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                    record.steps.AddLast(ColorBallStep.read(br));
                record.recordPoint = count - 1;
            }
            catch (Exception e)
            {
            }

            br.Close();
            fs.Close();

            return record;
        }
    }

    /// <summary>
    /// One turn: the move, the balls that appeared after it, the preview of the balls that come
    /// next, and the score.
    /// </summary>
    public class ColorBallStep
    {
        public ColorBallMove move = new ColorBallMove();
        public LinkedList<BallData> newBalls = new LinkedList<BallData>();
        public LinkedList<BallData> futureBalls = new LinkedList<BallData>();
        internal ColorBallStepType type = ColorBallStepType.Move;
        internal int grade = 0;

        /// <summary>
        /// Appends clones rather than the given objects and does not clear the existing preview
        /// first.
        /// </summary>
        public void setFutureBalls(LinkedList<BallData> balls)
        {
            foreach (BallData ball in balls)
            {
                futureBalls.AddLast(ball.clone());
            }
        }

        /// <summary>
        /// File layout: type byte, move, count and new balls, count and preview balls, then the int
        /// grade.
        /// </summary>
        public static ColorBallStep read(BinaryReader input)
        {
            ColorBallStep data = new ColorBallStep();
            data.type = (ColorBallStepType)input.ReadByte();
            data.move = ColorBallMove.read(input);
            int count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                data.newBalls.AddLast(BallData.read(input));
            }
            count = input.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                data.futureBalls.AddLast(BallData.read(input));
            }
            data.grade = input.ReadInt32();
            return data;
        }

        public static void write(ColorBallStep data, BinaryWriter output)
        {
            output.Write((byte)data.type);
            ColorBallMove.write(data.move, output);
            int count = data.newBalls.Count;
            output.Write(count);
            foreach (BallData ball in data.newBalls)
            {
                BallData.write(ball, output);
            }
            count = data.futureBalls.Count;
            output.Write(count);
            foreach (BallData ball in data.futureBalls)
            {
                BallData.write(ball, output);
            }
            output.Write(data.grade);
        }

        /// <summary>
        /// The type comes back as an sbyte and is reinterpreted as a byte before the enum cast,
        /// mirroring the byte written by Write.
        /// </summary>
        public static ColorBallStep Read(netclient.JServerReader input)
        {
            ColorBallStep data = new ColorBallStep();
            data.type = (ColorBallStepType)(byte)input.ReadSbyte();
            data.move = ColorBallMove.Read(input);
            int count = input.ReadInt();
            for (int i = 0; i < count; i++)
            {
                data.newBalls.AddLast(BallData.Read(input));
            }
            count = input.ReadInt();
            for (int i = 0; i < count; i++)
            {
                data.futureBalls.AddLast(BallData.Read(input));
            }
            data.grade = input.ReadInt();
            return data;
        }

        public static void Write(ColorBallStep data, netclient.JServerWriter output)
        {
            output.Write((byte)data.type);
            ColorBallMove.Write(data.move, output);
            int count = data.newBalls.Count;
            output.Write(count);
            foreach (BallData ball in data.newBalls)
            {
                BallData.Write(ball, output);
            }
            count = data.futureBalls.Count;
            output.Write(count);
            foreach (BallData ball in data.futureBalls)
            {
                BallData.Write(ball, output);
            }
            output.Write(data.grade);
        }

    }

    /// <summary>
    /// Source and destination start null; getBoardData skips a step whose move lacks either.
    /// </summary>
    public class ColorBallMove
    {
        public BoardPosition source = null;
        public BoardPosition dest = null;

        public static ColorBallMove Read(netclient.JServerReader input)
        {
            ColorBallMove move = new ColorBallMove();
            move.source = BoardPosition.Read(input);
            move.dest = BoardPosition.Read(input);
            return move;
        }

        public static void Write(ColorBallMove data, netclient.JServerWriter output)
        {
            BoardPosition.Write(data.source, output);
            BoardPosition.Write(data.dest, output);
        }

        public static ColorBallMove read(BinaryReader input)
        {
            ColorBallMove move = new ColorBallMove();
            move.source = BoardPosition.read(input);
            move.dest = BoardPosition.read(input);
            return move;
        }

        public static void write(ColorBallMove data, BinaryWriter output)
        {
            BoardPosition.write(data.source, output);
            BoardPosition.write(data.dest, output);
        }
    }

    /// <summary>
    /// A colored ball at a cell; color 0 is used elsewhere in this file as an empty cell.
    /// </summary>
    public class BallData
    {
        public byte x;
        public byte y;
        public byte color;

        /// <summary>
        /// The byte coordinates cannot be negative, so the real checks are color above 0 and both
        /// coordinates inside the rule's width and height.
        /// </summary>
        public bool isValid(ColorBallRule rule)
        {
            if (x < 0 || y < 0 || color <= 0) return false;
            if (x > rule.Width - 1 || y > rule.Height - 1) return false;
            return true;
        }

        public BallData(byte x, byte y, byte color)
        {
            this.x = x;
            this.y = y;
            this.color = color;
        }

        /// <summary>
        /// Compares all three fields; Object.Equals is not overridden, so collections still compare
        /// these objects by reference.
        /// </summary>
        public bool equals(BallData b)
        {
            if (x == b.x && y == b.y && color == b.color)
                return true;
            return false;
        }

        public BallData clone()
        {
            return new BallData(x, y, color);
        }

        public static BallData read(BinaryReader input)
        {
            BallData data = new BallData(input.ReadByte(), input.ReadByte(), input.ReadByte());
            return data;
        }

        public static void write(BallData data, BinaryWriter output)
        {
            output.Write(data.x);
            output.Write(data.y);
            output.Write(data.color);
        }

        public static BallData Read(netclient.JServerReader input)
        {
            // The byte-sbyte casts round-trip in an unchecked context, for example (sbyte)200 is
            // -56 and (byte)-56 is 200 again, so values above 127 survive.
            BallData data = new BallData((byte)input.ReadSbyte(), (byte)input.ReadSbyte(), (byte)input.ReadSbyte());
            return data;
        }

        public static void Write(BallData data, netclient.JServerWriter output)
        {
            output.Write((sbyte)data.x);
            output.Write((sbyte)data.y);
            output.Write((sbyte)data.color);
        }
    }

    public class BoardPosition
    {
        public byte x;
        public byte y;

        public BoardPosition(byte x, byte y)
        {
            this.x = x;
            this.y = y;
        }

        public static BoardPosition Read(netclient.JServerReader reader)
        {
            // The object initializer replaces the placeholder 0,0, reading x then y in the order
            // Write sends them.
            return new BoardPosition(0, 0) { x = (byte)reader.ReadSbyte(), y = (byte)reader.ReadSbyte() };
        }

        public static void Write(BoardPosition b, netclient.JServerWriter writer)
        {
            writer.Write((sbyte)b.x);
            writer.Write((sbyte)b.y);
        }


        public static BoardPosition read(BinaryReader input)
        {
            BoardPosition data = new BoardPosition(input.ReadByte(), input.ReadByte());
            return data;
        }

        public static void write(BoardPosition data, BinaryWriter output)
        {
            output.Write(data.x);
            output.Write(data.y);
        }

        /// <summary>
        /// Goe counts only orthogonal neighbors, Dao also wraps on both axes, and Yuan wraps only
        /// horizontally; any other board type has no neighbors.
        /// </summary>
        internal bool adjacent(BoardPosition p, ColorBallRule rule)
        {
            switch (rule.Type)
            {
                case ColorBallType.Goe:
                    return adjacentGoe(p);
                case ColorBallType.Dao:
                    return adjacentDao(p, rule);
                case ColorBallType.Yuan:
                    return adjacentYuan(p, rule);
            }
            return false;
        }

        bool adjacentGoe(BoardPosition p)
        {
            if (Math.Abs(x - p.x) == 1 && y == p.y)
                return true;
            if (Math.Abs(y - p.y) == 1 && x == p.x)
                return true;
            return false;
        }

        /// <summary>
        /// Cells at opposite edges of a row or column count as adjacent; with Width 9, (0,4) and
        /// (8,4) differ by 8 = Width - 1 in x.
        /// </summary>
        bool adjacentDao(BoardPosition p, ColorBallRule rule)
        {
            if (Math.Abs(x - p.x) == 1 && y == p.y)
                return true;
            if (Math.Abs(y - p.y) == 1 && x == p.x)
                return true;
            if (Math.Abs(x - p.x) == rule.Width - 1 && y == p.y || Math.Abs(y - p.y) == rule.Height - 1 && x == p.x)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Only the horizontal edges wrap, so (0,4) and (8,4) are neighbors on a 9-wide board but
        /// (4,0) and (4,8) are not.
        /// </summary>
        bool adjacentYuan(BoardPosition p, ColorBallRule rule)
        {
            if (Math.Abs(x - p.x) == 1 && y == p.y)
                return true;
            if (Math.Abs(y - p.y) == 1 && x == p.x)
                return true;
            if (Math.Abs(x - p.x) == rule.Width - 1 && y == p.y)
            {
                return true;
            }
            return false;
        }

        public bool equals(BoardPosition p)
        {
            if (p.x == x && p.y == y)
                return true;
            return false;
        }

        public BoardPosition clone()
        {
            return new BoardPosition(x, y);
        }
    }

    /// <summary>
    /// Queues of balls grouped by render phase, starting in InitMode; the mm fields describe a
    /// move: the balls before it, the balls after it, the cleared balls, the new balls, the path
    /// and the moving color.
    /// </summary>
    public class ColorBallRenderData
    {
        public OnRenderStatus status = OnRenderStatus.InitMode;
        public Queue<BallData> initModeCreateBall = new Queue<BallData>();
        /// <summary>
        /// Position 255,255 with color 0 lies outside every preset board, the largest being 11
        /// wide.
        /// </summary>
        public BallData selectModeSelectBall = new BallData(255,255,0);
        public Queue<BallData> selectModeStaticBalls = new Queue<BallData>();
        
        public Queue<BallData> mmBallsBeforeMove = new Queue<BallData>();
        public Queue<BallData> mmBallsAfterMoveNoCreate = new Queue<BallData>();
        public Queue<BallData> mmBallsDel = new Queue<BallData>();
        public Queue<BallData> mmBallsCreate = new Queue<BallData>();
        public LinkedList<BoardPosition> mmMovePath = new LinkedList<BoardPosition>();
        public byte mmMoveBallColor = 0;

        public Queue<BallData> staticBalls = new Queue<BallData>();


        public Queue<BallData> backupBalls = new Queue<BallData>();

        public ColorBallRenderData()
        {
        }

    }

    /// <summary>
    /// Board and play settings; all fields are readonly, so a rule is set once in the constructor.
    /// </summary>
    public class ColorBallRule
    {
        public readonly byte Width;
        public readonly byte Height;
        /// <summary>
        /// Not a constructor parameter and not serialized, so it stays 5 for every rule, including
        /// rules that are read back.
        /// </summary>
        public readonly byte Future = 5;
        public readonly byte Init;
        public readonly byte Del;
        public readonly byte EveryCreate;
        public readonly byte Colors;

        public readonly ColorBallType Type = ColorBallType.Goe;
        public readonly ColorBallParamter Paramter = ColorBallParamter.Normal;

        public ColorBallRule(byte Width
                            , byte Height
                            , byte Init
                            , byte Del
                            , byte EveryCreate
                            , byte Colors
                            , ColorBallType Type
                            , ColorBallParamter Paramter)
        {
            this.Width = Width;
            this.Height = Height;
            this.Init = Init;
            this.Del = Del;
            this.EveryCreate = EveryCreate;
            this.Colors = Colors;
            this.Type = Type;
            this.Paramter = Paramter;
        }

        /// <summary>
        /// Compares every constructor-set field; Future is left out.
        /// </summary>
        public bool Equals(ColorBallRule r)
        {
            if (r.Width != Width)
                return false;
            if (r.Height != Height)
                return false;
            if (r.Init != Init)
                return false;
            if (r.Del != Del)
                return false;
            if (r.EveryCreate != EveryCreate)
                return false;
            if (r.Colors != Colors)
                return false;
            if (r.Type != Type)
                return false;
            if (r.Paramter != Paramter)
                return false;
            return true;
        }

        /// <summary>
        /// Preset rules; the arguments are width, height, Init, Del, EveryCreate, Colors, board
        /// type and parameter, matching the constructor order.
        /// </summary>
        public static readonly ColorBallRule Rule1 = new ColorBallRule(5,5,2,3,2,7,ColorBallType.Goe,ColorBallParamter.Normal);
        public static readonly ColorBallRule Rule2 = new ColorBallRule(9, 9, 5, 5, 3, 5, ColorBallType.Goe, ColorBallParamter.Normal);
        public static readonly ColorBallRule Rule3 = new ColorBallRule(9, 9, 5, 5, 3, 7, ColorBallType.Goe, ColorBallParamter.Normal);
        public static readonly ColorBallRule Rule4 = new ColorBallRule(11, 11, 5, 5, 3, 9, ColorBallType.Goe, ColorBallParamter.Normal);
        public static readonly ColorBallRule Rule5 = new ColorBallRule(9, 9, 5, 5, 3, 8, ColorBallType.Yuan, ColorBallParamter.Normal);
        public static readonly ColorBallRule Rule6 = new ColorBallRule(9, 9, 5, 5, 3, 9, ColorBallType.Dao, ColorBallParamter.Normal);

        /// <summary>
        /// C# evaluates arguments left to right, so the ReadByte calls consume the fields in the
        /// order write emits them. A failure yields null instead of an exception.
        /// </summary>
        internal static ColorBallRule read(BinaryReader input)
        {
            ColorBallRule rule = null;
            try
            {
                rule = new ColorBallRule(input.ReadByte(), input.ReadByte(), input.ReadByte(), input.ReadByte(),
                                    input.ReadByte(), input.ReadByte(), (ColorBallType)input.ReadByte(),
                                    (ColorBallParamter)input.ReadByte());
            }
            catch (Exception e)
            {
            }
            return rule;
        }

        internal static void write(ColorBallRule rule, BinaryWriter output)
        {
            output.Write(rule.Width);
            output.Write(rule.Height);
            output.Write(rule.Init);
            output.Write(rule.Del);
            output.Write(rule.EveryCreate);
            output.Write(rule.Colors);
            output.Write((byte)rule.Type);
            output.Write((byte)rule.Paramter);
        }

        public static ColorBallRule Read(netclient.JServerReader input)
        {
            ColorBallRule rule = null;
            try
            {
                rule = new ColorBallRule((byte)input.ReadSbyte(), (byte)input.ReadSbyte(), (byte)input.ReadSbyte(), (byte)input.ReadSbyte(),
                                    (byte)input.ReadSbyte(), (byte)input.ReadSbyte(), (ColorBallType)(byte)input.ReadSbyte(),
                                    (ColorBallParamter)(byte)input.ReadSbyte());
            }
            catch (Exception e)
            {
            }
            return rule;
        }

        /// <summary>
        /// Sends the same eight fields as write, each cast to sbyte; Read casts them back through
        /// byte.
        /// </summary>
        internal static void Write(ColorBallRule rule, netclient.JServerWriter output)
        {
            output.Write((sbyte)rule.Width);
            output.Write((sbyte)rule.Height);
            output.Write((sbyte)rule.Init);
            output.Write((sbyte)rule.Del);
            output.Write((sbyte)rule.EveryCreate);
            output.Write((sbyte)rule.Colors);
            output.Write((sbyte)rule.Type);
            output.Write((sbyte)rule.Paramter);
        }
    }

    /// <summary>
    /// Collects positions in order; add(list) appends the given list's items after the existing
    /// ones.
    /// </summary>
    class BoardPath
    {
        public LinkedList<BoardPosition> path = new LinkedList<BoardPosition>();
        public BoardPosition dest;

        public void add(BoardPosition b)
        {
            path.AddLast(b);
        }

        public void add(LinkedList<BoardPosition> p)
        {
            foreach(BoardPosition list in p)
            {
                path.AddLast(list);
            }
        }
    }


    /// <summary>
    /// add prepends, so adding a whole group puts its members in reverse order at the front;
    /// duplicates are not filtered.
    /// </summary>
    class BoardPositionGroup
    {
        public LinkedList<BoardPosition> mem = new LinkedList<BoardPosition>();

        public void add(BoardPosition p)
        {
            mem.AddFirst(p);
        }

        public void add(BoardPositionGroup g)
        {
            foreach (BoardPosition p in g.mem)
            {
                add(p);
            }
        }

        public bool adjacent(BoardPosition p, ColorBallRule rule)
        {
            foreach (BoardPosition pp in mem)
            {
                if (p.adjacent(pp,rule)) return true;
            }
            return false;
        }

        /// <summary>
        /// True if any member of this group is adjacent to any member of g; adjacency is symmetric
        /// for every board type, so the direction of the test does not matter.
        /// </summary>
        public bool adjacent(BoardPositionGroup g, ColorBallRule rule)
        {
            foreach (BoardPosition pp in mem)
            {
                if (g.adjacent(pp, rule)) return true;
            }
            return false;
        }

     
        /// <summary>
        /// Matches by coordinates through BoardPosition.equals, not by reference.
        /// </summary>
        public bool contain(BoardPosition p)
        {
            foreach (BoardPosition pp in mem)
            {
                if (p.equals(pp))
                    return true;
            }
            return false;
        }


    }
}
