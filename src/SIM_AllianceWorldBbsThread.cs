/*
 * Holds one page of a thread's messages with its paging numbers.
 * SimAllianceWorldBbsThreadResponse's Parse fills it, reading msg_idt from the reply's "msg_id"
 * key.
 */
using System;

public class SIM_AllianceWorldBbsThread
{
    public class Message
    {
        public int msg_idt;
        public int seq;
        public string body;
        public Int64 create_tm;
        public int create_user_id;
        public string create_user_name;
        public int del_enable_flg;
    }
    public int thread_id;
    public string subject;
    public int page_current;
    public int page_max;
    public Message[] messages;
}
