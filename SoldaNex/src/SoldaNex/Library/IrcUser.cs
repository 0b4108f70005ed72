/*
 * IrcUser splits a nick from a channel listing into a bare name and a rank prefix, setting the
 * flag that matches @, % or +. userComparer orders users by rank: op above half-op, above voiced,
 * above plain. Names are compared only when both users share a rank. A sort with this comparer
 * therefore puts plain users first and ops last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldaNex.Library
{
    public class IrcUser
    {
        public string complete;
        public bool IsHalfOp;
        public bool IsOpped;
        public bool IsVoiced;
        public string name;
        public string rank;
        public string rawname;
        public string wadd;

        public IrcUser(string nick)
        {
            // The first character decides the rank, so an empty nick throws at nick[0]. "@bob"
            // gives name "bob", rank "@" and IsOpped, while "bob" keeps the whole nick and leaves
            // rank null.
            string lower = nick[0].ToString();
            this.IsOpped = false;
            this.IsVoiced = false;
            this.IsHalfOp = false;
            switch (lower)
            {
                case "@":
                    this.name = nick.Substring(1);
                    this.rank = "@";
                    this.complete = nick;
                    this.IsOpped = true;
                    break;

                case "%":
                    this.name = nick.Substring(1);
                    this.complete = nick;
                    this.rank = "%";
                    this.IsHalfOp = true;
                    break;

                case "+":
                    this.name = nick.Substring(1);
                    this.complete = nick;
                    this.rank = "+";
                    this.IsVoiced = true;
                    break;

                default:
                    this.name = nick;
                    this.complete = this.name;
                    break;
            }
        }

        public IrcUser() {
            this.IsOpped = false;
            this.IsVoiced = false;
            this.IsHalfOp = false;
        }

        public string dyname
        {
            set
            {
                this.name = value;
                // Rebuilds complete from the kept prefix, so renaming "@bob" to "alice" gives
                // "@alice". A null rank concatenates as empty, leaving just the name.
                this.complete = this.rank + this.name;
            }
            get
            {
                return this.name;
            }
        }

        public override string ToString()
        {
            return this.complete;
        }
    }

    public class userComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            IrcUser eOne = (IrcUser)x;
            IrcUser eSec = (IrcUser)y;

            // Opped Comparison!
            if (eOne.IsOpped && eSec.IsOpped)
            {
                return String.Compare(eOne.name, eSec.name);
            }
            else if (eOne.IsOpped && !eSec.IsOpped)
            {
                return 1;// x > y
            }

            // HalfOp
            else if (eOne.IsHalfOp && eSec.IsHalfOp && !eSec.IsOpped)
            {
                return String.Compare(eOne.name, eSec.name);
            }
            else if (eOne.IsHalfOp && (! eSec.IsHalfOp && ! eSec.IsOpped))
            {
                return 1;// x
            }

            // voiced
            else if (eOne.IsVoiced && eSec.IsVoiced && !eSec.IsHalfOp && !eSec.IsOpped)
            {
                return String.Compare(eOne.name, eSec.name);
            }
            else if (eOne.IsVoiced && (! eSec.IsHalfOp && ! eSec.IsOpped))
            {
                return 1;// x > y
            }

            // Others comparison!!
            else if (!(!eSec.IsHalfOp && !eSec.IsOpped) || eSec.IsVoiced)
            {
                return -1;// y > x
            }
            else
            {
                return String.Compare(eOne.name, eSec.name);
            }
        }
    }
}
