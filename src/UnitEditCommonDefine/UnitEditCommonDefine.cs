using UnityEngine;


using System;


namespace UnitEditCommonDefine {
    /// <summary>
    /// Identifies a card by its owned id, or failing that by its present id; -1 means the id is not
    /// set.
    /// </summary>
    public class UnitEditUniqId {
        public long u_id		= -1;
        public long present_id	= -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitEditUniqId"/> class.
        /// </summary>
        public UnitEditUniqId( long uniq_id ) {
            this.u_id			= uniq_id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitEditUniqId"/> class.
        /// If u_id is not owned, u_id=-1.
        /// </summary>
        /// <param name="monster">Monster.</param>
        public UnitEditUniqId( SIM_Monster monster ) {
            if( monster == null ) {
                return;
            }

            /// First, set "u_id" from "monster"
            if( monster.uniqData != null ) {
                this.u_id = monster.uniqData.u_id;
            }

            /// Second, set "present_id" from "monster"
            if( monster.present != null ) {
                this.present_id = monster.present.present_id;
            }
        }
        
        ///------------------------------------------------------------------------
        ///					Operators
        ///------------------------------------------------------------------------
        public static bool Equals( UnitEditUniqId a, UnitEditUniqId b ) {
            // This check also makes two null references count as equal.
            if( System.Object.ReferenceEquals( a, b ) ) {
                return true;	/// This section is "a == b", so comparing cannot be done.
            }

            if( (object)a == null || (object)b == null ) {
                return false;	/// Compare null and not null to avoid infinite loop.
            }

            // Only a's ids decide which one to compare. If neither of a's ids is positive, the
            // result is false, even when a is compared with itself through a different reference.
            if( a.u_id > 0 ) {
                return (a.u_id == b.u_id);
            }
            if( a.present_id > 0 ) {
                return (a.present_id == b.present_id);
            }

            return false;
        }



        public override bool Equals( System.Object obj ) {
            // If parameter is null return false.
            if( obj == null || GetType() != obj.GetType() )
                return false;

            UnitEditUniqId p = (UnitEditUniqId)obj;
            // Return true if the fields match:
            return Equals( this, p );
        }



        public override int GetHashCode() {
            // The sum is cast to int, so large ids wrap around.
            return (int)( this.u_id + this.present_id );
        }

        public static bool operator ==( UnitEditUniqId a, UnitEditUniqId b ) {
            return Equals( a, b );
        }

        public static bool operator !=( UnitEditUniqId a, UnitEditUniqId b ) {
            return !Equals( a, b );
        }
    }

    public class UnitDisplayInfo {

        /// <summary>
        /// Both branches set 1, so low-memory devices show the same count as other devices.
        /// </summary>
        public static readonly int UnitDisplayNum;

        static UnitDisplayInfo() {
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                UnitDisplayNum = 1;
            }
            else {
                UnitDisplayNum = 1;
            }
        }
    }

    public class SortInfo {
        public SortKey Key;
        public SortOrder Order = SortOrder.Lower;

        public SortInfo(SortKey key, SortOrder order) {
            Key = key;
            Order = order;
        }
    }

    public class TutorialInfo {
        public int Mode;
        public int SVal;
        public TutorialValue Value;
    }

    public class MonsterCreateInfo {
        public long Time;
        public int Num;

        public MonsterCreateInfo() {
        }

        public MonsterCreateInfo( long time, int num ) {
            Time = time;
            Num = num;
        }
    }
}
