/*
 * Holds a guild's raid buff progress for one planet and grade: a season number plus one buff step
 * and one buy count, filled from either server acknowledgement type. CopyTo into the one-element
 * arrays requires each acknowledgement array to hold at most one element.
 */
using System;
using System.Collections.Generic;
using IxlaBex;

public class fcGuildRaidBuffInfo
{
    public int _iPlanet = 0;
    public int _iPlanetGrade = 0;
    public int _iSeaonNo = 0;
    public uint[] _uGuildRaidBuffSteps = new uint[1] { 0 };
    public uint[] _uGuildRaidBuffBuyCounts = new uint[1] { 0 };

    public fcGuildRaidBuffInfo(IxlaBex.GuildRaidBuffInfoAck ack)
    {
        _iPlanet                = ack.planet;
        _iPlanetGrade           = ack.grade;
        _iSeaonNo               = (int)ack.season_no;
        ack.buff_step.CopyTo(_uGuildRaidBuffSteps, 0);
        ack.buy_cnt.CopyTo(_uGuildRaidBuffBuyCounts, 0);
    }

    public fcGuildRaidBuffInfo(IxlaBex.BuyGuildRaidBuffAck ack)
    {
        _iPlanet                = ack.planet;
        _iPlanetGrade           = ack.grade;
        _iSeaonNo               = (int)ack.season_no;
        ack.buff_step.CopyTo(_uGuildRaidBuffSteps, 0);
        ack.buy_cnt.CopyTo(_uGuildRaidBuffBuyCounts, 0);
    }
    /// <summary>
    /// This form keeps season 0 and zeroed slots.
    /// </summary>
    public fcGuildRaidBuffInfo()
    {

    }
};
