/*
 * Holds a user's social lists and moves them to and from the server stream. There are four Person
 * lists (Friend, Dislike, Worship, Concern) and a list of Runner entries, each with win, loss and
 * draw tallies for Go, chess and Chinese chess. RelationShip.Read and Write handle five
 * count-prefixed lists in that fixed order, and Runner and GradeBrief serialize their parts in
 * their own fixed order. The Add and Del helpers keep each Person list free of duplicate names,
 * and AddRunner keeps Runners free of duplicate Id numbers. New entries go to the front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using netclient;
namespace Weiqi.Info
{
    public class Runner
    {   
        /// <summary>
        /// Every property is filled here, so a fresh Runner never has null grades; Read then
        /// overwrites all four.
        /// </summary>
        public Runner()
        {
            Id = new Person("a", -1);
            Go = new GradeBrief(0, 0, 0);
            ChinaChess = new GradeBrief(0, 0, 0);
            Chess = new GradeBrief(0, 0, 0);

        }
        public Person Id{get;set;}
        /// <summary>
        /// 围棋成绩简要
        /// </summary>
        public GradeBrief Go {get;set;}

        /// <summary>
        /// 国际象棋成绩简要
        /// </summary>
        public GradeBrief Chess {get;set;}

        /// <summary>
        /// 中国象棋成绩简要
        /// </summary>
        public GradeBrief ChinaChess {get;set;}

        #region 读取 写入
        public static Runner Read(JServerReader jr)
        {
            Runner r = new Runner();
            // Wire order is Id, Go, Chess, ChinaChess. Write uses the same order, which differs
            // from the constructor's Go, ChinaChess, Chess.
            r.Id = Person.Read(jr);
            //围棋成绩
            r.Go = GradeBrief.Read(jr);
            //国际象棋成绩
            r.Chess = GradeBrief.Read(jr);
            //中国象棋成绩
            r.ChinaChess = GradeBrief.Read(jr);

            return r;
        }

        public static void Write(JServerWriter w, Runner r)
        {
            Person.Write(w, r.Id);
            GradeBrief.Write(w, r.Go);
            GradeBrief.Write(w, r.Chess);
            GradeBrief.Write(w, r.ChinaChess);
        }
        #endregion
    }

    public class GradeBrief
    {
        public GradeBrief(int i,int j,int k)
        {
            Win = i;
            Fail = j;
            Peace = k;
        }
        /// <summary>
        /// 胜场数
        /// </summary>
        public int Win { get; set; }
        /// <summary>
        /// 负场数
        /// </summary>
        public int Fail { get; set; }
        /// <summary>
        /// 和棋数
        /// </summary>
        public int Peace { get; set; }

        #region 读取 写入
        public static GradeBrief Read(JServerReader jr)
        {
            // Built with zeros and then overwritten from the stream as wins, losses and draws,
            // each read as an int.
            GradeBrief gb = new GradeBrief(0, 0, 0);
            gb.Win = jr.ReadInt();
            gb.Fail = jr.ReadInt();
            gb.Peace = jr.ReadInt();
            return gb;
        }
        public static void Write(JServerWriter w, GradeBrief r)
        {
            // Win, Fail and Peace are written in the order Read expects them.
            w.Write(r.Win);
            w.Write(r.Fail);
            w.Write(r.Peace);
        }
        #endregion
    }

    /// <summary>
    /// 关系连接
    /// </summary>
    public class RelationShip
    {
        #region 读取 写入
        public static RelationShip Read(JServerReader jreader)
        {
            RelationShip r = new RelationShip();

            // Each list is created before its items are read, so a count of 0 still yields an
            // empty, non-null list. A negative count skips the loop the same way.
            r.Friend = new LinkedList<Person>();
            //朋友
            int count = jreader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                r.Friend.AddLast(Person.Read(jreader));
            }

            r.Dislike = new LinkedList<Person>();
            //讨厌
            count = jreader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                r.Dislike.AddLast(Person.Read(jreader));
            }

            r.Worship = new LinkedList<Person>();
            //膜拜
            count = jreader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                r.Worship.AddLast(Person.Read(jreader));
            }

            r.Concern = new LinkedList<Person>();
            //在乎
            count = jreader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                r.Concern.AddLast(Person.Read(jreader));
            }

            r.Runners = new LinkedList<Runner>();
            count = jreader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                r.Runners.AddLast(Runner.Read(jreader));
            }
            return r;

        }

        public static void Write(JServerWriter w, RelationShip r)
        {
            // Assumes all five lists are set, which Read guarantees. A RelationShip made with new
            // has null lists until they are assigned, since the class sets none itself.
            w.Write(r.Friend.Count);
            foreach (Person p in r.Friend)
            {
                Person.Write(w, p);
            }
            w.Write(r.Dislike.Count);
            foreach (Person p in r.Dislike)
            {
                Person.Write(w,p);
            }
            w.Write(r.Worship.Count);
            foreach (Person p in r.Worship)
            {
                Person.Write(w,p);
            }
            w.Write(r.Concern.Count);
            foreach (Person p in r.Concern)
            {
                Person.Write(w,p);
            }
            w.Write(r.Runners.Count);
            foreach (Runner r1 in r.Runners)
            {
                Runner.Write(w, r1);
            }
        }
        #endregion

        /// <summary>
        /// 朋友
        /// </summary>
        public LinkedList<Person> Friend{get;set;}
        /// <summary>
        /// 讨厌
        /// </summary>
        public LinkedList<Person> Dislike { get; set; }
        /// <summary>
        /// 膜拜
        /// </summary>
        public LinkedList<Person> Worship { get; set; }
        /// <summary>
        /// 在乎
        /// </summary>
        public LinkedList<Person> Concern { get; set; }
        /// <summary>
        /// 网友棋手
        /// </summary>
        public LinkedList<Runner> Runners { get; set; }

        public bool AddFriend(Person name)
        {
            // Each Add/Del wrapper forwards to the shared helpers, so every Person list follows
            // the same name-based uniqueness rule.
            return Add(Friend, name);
        }
        public bool DelFriend(Person name)
        {
            return Del(Friend, name);
        }
        public bool AddDislike(Person name)
        {
            return Add(Dislike, name);
        }
        public bool DelDislike(Person name)
        {
            return Del(Dislike, name);
        }
        public bool AddWorship(Person name)
        {
            return Add(Worship, name);
        }
        public bool DelWorship(Person name)
        {
            return Del(Worship, name);
        }
        public bool AddConcern(Person name)
        {
            return Add(Concern, name);
        }
        public bool DelConcern(Person name)
        {
            return Del(Concern, name);
        }
        public bool AddRunner(Runner name)
        {
            // Runners are matched by Id.Number, not by name as the Person lists are. A match
            // returns false and leaves the list unchanged.
            foreach (Runner r in Runners)
            {
                if (r.Id.Number == name.Id.Number)
                    return false;
            }
            // New entries go to the head, so the list runs newest first, as the Person lists do.
            Runners.AddFirst(name);
            return true;
        }

        /// <summary>
        /// Duplicates are found by name, as callers pass a new Person each time. The call returns
        /// false and leaves the list unchanged if the person is already present.
        /// </summary>
        bool Add(LinkedList<Person> buf, Person name)
        {
            foreach (Person p in buf)
            {
                if (p.Name == name.Name)
                    return false;
            }
            buf.AddFirst(name);
            return true;
        }
        bool Del(LinkedList<Person> buf, Person name)
        {
            // Only the first entry whose Name matches is removed. Returning right after Remove
            // stops the foreach from continuing over a list it has just changed.
            foreach (Person p in buf)
            {
                if (p.Name == name.Name)
                {
                    buf.Remove(p);
                    return true;
                }
            }
            return false;
        }
    }
}
