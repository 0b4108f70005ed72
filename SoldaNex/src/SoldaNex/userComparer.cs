using System;
using System.Collections;
namespace SoldaNex
{
 public class userComparer : IComparer
	{
	 /// <summary>
	 /// Returning 1 puts user1 after user2. An ascending sort therefore lists plain users first,
	 /// then voiced users, half-ops and ops, with names ordering each rank.
	 /// </summary>
	 public int Compare(object x, object y)
	 {
	  IrcUser user1 = (IrcUser)x;
	  IrcUser user2 = (IrcUser)y;
	  if (user1.IsOpped && user2.IsOpped) return String.Compare(user1.name, user2.name);
    //Maintenant on check les admins.
    if (user1.IsOpped && !user2.IsOpped) return 1;
    //Du coup on check les demi-ops.
    if (user2.IsHalfOp && user1.IsHalfOp && !user2.IsOpped) return String.Compare(user1.name,user2.name);
    if (user1.IsHalfOp && !user2.IsHalfOp && !user2.IsOpped) return 1;
    //Du coup les voice users...
    if (user1.IsVoiced && user2.IsVoiced && !user2.IsHalfOp && !user2.IsOpped) return String.Compare(user1.name, user2.name);
    if (user1.IsVoiced && !user2.IsHalfOp && !user2.IsOpped) return 1;
    //Si jamais les autres sont des ops, des demi-ops ou des voice users.
    if (user2.IsHalfOp || user2.IsOpped || user2.IsVoiced) return -1;
    return String.Compare(user1.name,user2.name);
		}
	}
}
