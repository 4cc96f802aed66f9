/*
 * Models a range of undirected angles, taken modulo π, as a start in [0, π) and a sweep, with
 * separate empty and full flags. Intersect uses ContainsAngle and Overlaps to see how two ranges
 * line up. It then builds a new range running from the start that lies inside the other range to
 * the farther end, or returns null when the ranges do not touch.
 */
using System;

internal sealed class AngleRange
{
    private double m_Start;
    private double m_Sweep;
    private bool m_Empty;
    private bool m_Full;

    public AngleRange()
    {
        this.m_Empty = true;
    }

    public AngleRange(AngleRange other)
    {
        this.m_Sweep = other.m_Sweep;
        this.m_Full = other.m_Full;
        this.m_Empty = other.m_Empty;
        this.m_Start = other.m_Start;
    }

    public double GetStartAngle()
    {
        return this.m_Start;
    }

    public void SetStartAngle(double angle)
    {
        // Both setters accept only [0, π), so a sweep of π or more, which counts as full, can only
        // come out of Intersect.
        if (angle < 0d || angle >= Math.PI)
        {
            throw new ArgumentOutOfRangeException(StringLookup.fl(1654174510));
        }
        this.m_Start = angle;
    }

    public double GetSweep()
    {
        return this.m_Sweep;
    }

    public void SetSweep(double sweep)
    {
        if (sweep < 0d || sweep >= Math.PI)
        {
            throw new ArgumentOutOfRangeException(StringLookup.fl(1654174510));
        }
        this.m_Sweep = sweep;
    }

    public bool IsEmpty()
    {
        return this.m_Empty;
    }

    public void SetEmpty(bool empty)
    {
        this.m_Empty = empty;
    }

    public bool IsFull()
    {
        return this.m_Full;
    }

    public void SetFull(bool full)
    {
        this.m_Full = full;
    }

    internal AngleRange Intersect(AngleRange other)
    {
        // An empty this or a full other gives a copy of other. This test runs first, so when both
        // ranges are empty the copy comes from other.
        if (this.m_Empty || other.IsFull())
        {
            return new AngleRange(other);
        }
        if (other.m_Empty || this.m_Full)
        {
            return new AngleRange(this);
        }
        if (!this.Overlaps(other))
        {
            return null;
        }
        AngleRange result = new AngleRange();
        // The result starts at whichever start lies inside the other range and ends at the farther
        // end, after shifting the other end by π when that start matched only a half-turn away.
        // Example: this has start 2.5 and sweep 0.9 (end 3.4), other has start 0.1 and sweep 0.4.
        // 0.1 + π ≈ 3.24 lies in this, so end = max(3.4, 0.5 + π ≈ 3.64) and the sweep is about
        // 1.14.
        if (this.m_Start == other.m_Start)
        {
            result.m_Start = this.m_Start;
            result.m_Sweep = Math.Max(this.m_Sweep, other.m_Sweep);
        }
        else if (this.ContainsAngle(other.m_Start))
        {
            result.m_Start = this.m_Start;
            double end;
            if (this.m_Start < other.m_Start)
            {
                end = Math.Max(this.m_Start + this.m_Sweep, other.m_Start + other.m_Sweep);
            }
            else
            {
                end = Math.Max(this.m_Start + this.m_Sweep, other.m_Start + other.m_Sweep + Math.PI);
            }
            result.m_Sweep = end - result.m_Start;
        }
        else
        {
            result.m_Start = other.m_Start;
            double end;
            if (this.m_Start < other.m_Start)
            {
                end = Math.Max(this.m_Start + this.m_Sweep + Math.PI, other.m_Start + other.m_Sweep);
            }
            else
            {
                end = Math.Max(this.m_Start + this.m_Sweep, other.m_Start + other.m_Sweep);
            }
            result.m_Sweep = end - result.m_Start;
        }
        result.m_Empty = false;
        result.m_Full = IsFullSweep(result);
        return result;
    }

    public bool ContainsAngle(double angle)
    {
        // Shifts the angle by whole multiples of π into the window that begins at m_Start. For
        // example, with start 0.2 and sweep 0.5, the angle 3.5 becomes about 0.36 and is
        // contained. An angle pushed back up by the second loop can land past the end, which gives
        // false.
        while (angle > this.m_Start + this.m_Sweep)
        {
            angle -= Math.PI;
        }
        while (angle < this.m_Start)
        {
            angle += Math.PI;
        }
        return angle >= this.m_Start && angle <= this.m_Start + this.m_Sweep;
    }

    private static bool IsFullSweep(AngleRange range)
    {
        return range.m_Sweep >= Math.PI;
    }

    public bool Overlaps(AngleRange other)
    {
        // Two ranges overlap when either start lies inside the other, tested modulo π.
        if (this.ContainsAngle(other.m_Start))
        {
            return true;
        }
        return other.ContainsAngle(this.m_Start);
    }
}
