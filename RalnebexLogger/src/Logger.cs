/*
 * Writes messages to the console through one lazily created shared instance, with each method
 * first setting the foreground color for its kind of message.
 */
using System;

namespace RalnebexLogger{
    public class Logger{
        private static Logger _logger = null;
        private static object locker = new object();

        private Logger(){
        }
        
        public static Logger Instance(){
            if(_logger == null){
                lock(locker){
                    // Checking again inside the lock stops two threads that both passed the first
                    // check from each creating an instance.
                    if(_logger == null){
                        _logger = new Logger();
                    }
                }
            }
            return _logger;
        }
        public void Log(string msg, int level = 0){
            // The color stays set after writing, so later console output keeps it.
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine(msg);
        }

        public void Error(string msg){
            Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine(msg);
        }

        public void Debug(string msg){
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine(msg);
        }

        public void Info(string msg){
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(msg);
        }
    }
}
