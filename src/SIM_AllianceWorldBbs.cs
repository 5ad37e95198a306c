/*
 * Holds a board's thread list and leader flag. SimAllianceWorldBbsResponse's Parse builds one
 * Thread per reply entry and leaves is_leader at 0 when that key is absent.
 */
using System;

public class SIM_AllianceWorldBbs
{
    public class Thread
    {
        public int thread_id;
        public string subject;
        public int response_count;
        public Int64 update_tm;
        public string update_user_name;
        public Int64 create_tm;
        public string create_user_name;
        public int del_enable_flg;
    }
    public Thread[] threads;
    public int is_leader;
}
