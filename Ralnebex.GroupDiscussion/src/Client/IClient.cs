/*
 * Group-side client contract: start on a local IP, connect to a teacher IP, report discovered
 * teachers, stop.
 */
using System;
using System.Collections.Generic;

namespace Ralnebex.GroupDiscussion.Client
{
    /// <summary>
    /// 客户端
    /// </summary>
    public interface IClient
    {
        event Action<IEnumerable<Equipment>> TeacherDiscovered;

        void StartGroup(string localIp);

        void ConnectTeacher(string teacherIp);

        void Stop();
    }
}
