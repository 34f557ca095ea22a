/*
 * Describes one card by rank, color and face sprite name, with static sprite names shared for
 * covers and obstacles. The comparison operators look only at rank, so == treats two definitions
 * of equal rank but different color as equal. Equals and GetHashCode keep reference identity. The
 * & operator tests whether two ranks count as neighbours.
 */
using UnityEngine;

[System.Serializable]
public class CardDefinition {

    public int rank;
    public CARD_COLOR color;

    public string faceSpriteName = string.Empty;

	public static string CoverSpriteName { get; set; }
	public static string StoneSpriteName { get; set; }
	public static string BushSpriteName { get; set; }
	public static string ThornsSpriteName { get; set; }

    public enum CARD_COLOR {
        HEARTS,
        DIAMONDS,
        CLUBS,
        SPADES,
        NONE
    }

    public static int CARD_NEIGHBOUR_RANGE = 1;

    public string FaceSpriteName {
        get {
            return faceSpriteName;
        }
    }

    public int Rank {
        get {
            return rank;
        }
    }

    public CARD_COLOR Color {
        get {
            return color;
        }
    }

    public override bool Equals(object obj) {
        return base.Equals(obj);
    }

    public override int GetHashCode() {
        return base.GetHashCode();
    }

    /// <summary>
    /// These rank operators read both operands, so neither may be null.
    /// </summary>
    public static bool operator <(CardDefinition def1, CardDefinition def2) {
        return def1.rank < def2.rank;
    }

    public static bool operator >(CardDefinition def1, CardDefinition def2) {
        return def1.rank > def2.rank;
    }

    public static bool operator <=(CardDefinition def1, CardDefinition def2) {
        return def1.rank <= def2.rank;
    }

    public static bool operator >=(CardDefinition def1, CardDefinition def2) {
        return def1.rank >= def2.rank;
    }

    public static bool operator ==(CardDefinition def1, CardDefinition def2) {
        if(ReferenceEquals(def1, def2)) {
            return true;
        }
        // The casts to object keep these null checks from calling this operator again.
        if((object)def1 == null || (object)def2 == null) {
            return false;
        }
        return def1.rank == def2.rank;
    }

    public static bool operator !=(CardDefinition def1, CardDefinition def2) {
        return !(def1 == def2);
    }

    public static int operator -(CardDefinition def1, CardDefinition def2) {
        return def1.rank - def2.rank;
    }

    public static bool operator &(CardDefinition def1, CardDefinition def2) {
        // True when ranks differ by 1 up to CARD_NEIGHBOUR_RANGE, or by exactly 12, as with ranks
        // 1 and 13. Equal ranks never qualify. With range 1, ranks 5 and 6 match but 5 and 7 do
        // not.
        return def1 != def2 && (Mathf.Abs(def1 - def2) <= CARD_NEIGHBOUR_RANGE || Mathf.Abs(def1 - def2) == 12);
    }

}
