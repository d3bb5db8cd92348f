/*
 * Runs the DalraVel command handler over an FTDI USB serial adapter through the D2XX driver
 * wrapper. The constructor wires write, read and flush delegates into the inherited
 * SerialTransceiver, and Connect passes the stored description filter to the FTDI handler's
 * auto-connect. When the handler reports a connection, stopDatalogger runs first, and
 * ConnectionStatusChanged reports Connected only if it succeeds. Failures disconnect and report
 * Disconnected with a short reason text. DataLoggerOn and stopDatalogger switch the adapter
 * between 1152000 and 115200 baud around the logger commands.
 */
using System;

namespace DalraVel
{
    using FTD2XX_NET;
    using global::DalraVel.DataEntities;
    using global::DalraVel.Enums;
    using global::DalraVel.Interfaces;
    using global::DalraVel.DalraVel_Proto;
    using FTDI_Handler;

    /// <summary>
    /// DalraVel protokol za RS-232 pomocu FTDI USB<->UART konvertora i D2XX driver-a
    /// </summary>
    public class DalraVel_D2XX :DalraVel_Proto.DalraVel_CommHandler, IDalraVel
    {
        FTDIHandler _ftdiHandler;
        /// <summary>
        /// Description filter that is applied to the FTDI handler on each Connect;
        /// SetConnectionDetails replaces it.
        /// </summary>
        string _connectionString;

        public event EventHandler<EventArgs> ConnectionStatusChanged;

        public bool IsConnected { get => _ftdiHandler.IsTargetConnected;}

        public object ConnectedTargetInfo { get => _ftdiHandler.ConnectedDescription; }

        /// <summary>
        /// Inicijalizuje nove instance DalraVel_D2XX klase na zadatom serijskom uredjaju.
        /// </summary>
        /// <param name="connection_string">Deo ili kompletan string deskriptora FTDI uredjaj(a) koji zelimo da koristimo za komunikaciju.</param>
        public DalraVel_D2XX(string connection_string)
        {
            _ftdiHandler = new FTDIHandler();
            _ftdiHandler.FTDIHandler_ConnectionStatusChanged += _ftdiHandler_ConnectionStateChanged;
            _connectionString = connection_string;

            this.SerialTransceiver = new SerialTransceiver
            {
                Write = writeD2XX,
                ReadAvailable = readD2XX,
                Flush = flushD2XX
            };
        }

        /// <summary>
        /// Connecting is ignored. Connected is forwarded only after stopDatalogger succeeds; when
        /// it fails, stopDatalogger has already raised its own Disconnected event.
        /// </summary>
        private void _ftdiHandler_ConnectionStateChanged(object sender, FTDIHandler_ConnectionStatusEventArgs e)   
        {
            if (e.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTING)
            {
                ////pass
            }
            else if (e.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED)
            {
                if (stopDatalogger())
                {
                    ConnectionStatusChanged?.Invoke(this, new ConnectionStatusEventArgs
                    {
                        ConnectionState = e.ConnectionState,
                        Message = "OK"
                    });
                }
            }
            else //disconnected
            {
                // Returns early when there are no listeners, which also skips reading LastError to
                // build the message.
                if (this.ConnectionStatusChanged == null)
                    return;

                // The message joins the handler's last error text and its FTDI device list on
                // separate lines.
                string msg = "FTDIHandler last error: " + this._ftdiHandler.LastError.ErrMessage + Environment.NewLine +
                    "FTDIHandler FTDI device list: " + Environment.NewLine + this._ftdiHandler.LastError.FTDIList;

                this.ConnectionStatusChanged?.Invoke(this, new ConnectionStatusEventArgs
                {
                    ConnectionState = e.ConnectionState,
                    DisconnectReason = e.DisconnectReason,
                    Message = msg
                });
            }
        }

        /// <summary>
        /// Turns the data logger off on a freshly connected device and leaves the link at 115200
        /// baud. It starts the handler, switches to 1152000 baud and sends the logger-off command.
        /// If that command fails, the link is dropped to 115200 and the command is tried once more.
        /// A failed baud change, or a second logger-off failure, stops the handler, disconnects,
        /// raises Disconnected with ErrSetBAUD or ErrShutOffDatalogger, and returns false.
        /// </summary>
        private bool stopDatalogger()
        {
            
            if (!_ftdiHandler.IsTargetConnected)
            {
                // Raised with the handler's last error text; no Stop or Disconnect is attempted on
                // this path.
                OnConnectionStatusChanged(new ConnectionStatusEventArgs() {  ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, Message = _ftdiHandler.LastError.ErrMessage });
                return false;
            }


            Start();

            if (!FTD2XX_Wrapper.SetBAUDRate(_ftdiHandler.Ftdi, 1152000))
            {
                Stop();
                _ftdiHandler.Disconnect();
                OnConnectionStatusChanged(new ConnectionStatusEventArgs() { ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, DisconnectReason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN, Message = "ErrSetBAUD" });
                return false;
            }

            if (CMD_F6_DataLoggerOff())
            {

                // Even when the command succeeds at the high rate, the link is returned to 115200
                // before true is reported.
                if (!FTD2XX_Wrapper.SetBAUDRate(_ftdiHandler.Ftdi, 115200))
                {
                    Stop();
                    _ftdiHandler.Disconnect();
                    OnConnectionStatusChanged(new ConnectionStatusEventArgs() { ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, DisconnectReason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN, Message = "ErrSetBAUD" });
                    return false;
                }
                return true;
            }
            else
            {
                // The first logger-off attempt failed, so the link is set to 115200 baud, where
                // the retry is made and where the link stays.
                if (!FTD2XX_Wrapper.SetBAUDRate(_ftdiHandler.Ftdi, 115200))
                {
                    Stop();
                    _ftdiHandler.Disconnect();
                    OnConnectionStatusChanged(new ConnectionStatusEventArgs() { ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, DisconnectReason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN, Message = "ErrSetBAUD" });
                    return false;
                }

                if (!FTD2XX_Wrapper.SetBAUDRate(_ftdiHandler.Ftdi, 115200))
                {
                    Stop();
                    _ftdiHandler.Disconnect();
                    OnConnectionStatusChanged(new ConnectionStatusEventArgs() { ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, DisconnectReason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN, Message = "ErrSetBAUD" });
                    return false;
                }

                if (!CMD_F6_DataLoggerOff())
                {
                    Stop();
                    _ftdiHandler.Disconnect();
                    OnConnectionStatusChanged(new ConnectionStatusEventArgs() { ConnectionState = FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, DisconnectReason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN, Message = "ErrShutOffDatalogger" });
                    return false;
                }

                return true;
            }
        }

        public void SetConnectionDetails(object ep_info)
        {
            _connectionString = (string)ep_info;
        }

        /// <summary>
        /// Stops the handler before searching; stopDatalogger starts it again once the FTDI handler
        /// reports Connected.
        /// </summary>
        public void Connect()
        {
            Stop();
            _ftdiHandler.TargetDescrFilter = _connectionString;
           _ftdiHandler.AutoConnect(true, 5);
        }
        public void Disconnect() => _ftdiHandler.Disconnect();
        public void Close() => Stop();

        /// <summary>
        /// Sends the logger-on command at the current rate and only then raises the adapter to
        /// 1152000 baud; returns false if either step fails, without disconnecting.
        /// </summary>
        public bool DataLoggerOn()
        {
            if (!CMD_F5_DataLoggerOn()) return false;

            if (!FTD2XX_Wrapper.SetBAUDRate(_ftdiHandler.Ftdi, 1152000))
                return false;

            return true;
        }


        /// <summary>
        /// Returns Mi_ERR_NOTOPEN without calling the driver when no target is connected, and
        /// Mi_ERR_WRITE for any D2XX status other than FT_OK.
        /// </summary>
        private MI_STATUS writeD2XX(byte[] data)
        {
            if (!_ftdiHandler.IsTargetConnected)
                return MI_STATUS.Mi_ERR_NOTOPEN;

            UInt32 wrBytes = 0;
            FTD2XX_NET.FTDI.FT_STATUS err;
          

            err = _ftdiHandler.Ftdi.Write(data, data.Length, ref wrBytes);
            
            if (err != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return MI_STATUS.Mi_ERR_WRITE;
            }

            return MI_STATUS.Mi_OK;
        }

        /// <summary>
        /// Reads exactly the number of bytes the driver reports as queued. data becomes an array of
        /// that size, or an empty array when nothing is waiting. data is left untouched if the
        /// target is not connected or the availability query fails.
        /// </summary>
        private MI_STATUS readD2XX(ref byte[] data)
        {
            if (!_ftdiHandler.IsTargetConnected)
                return MI_STATUS.Mi_ERR_NOTOPEN;

            FTD2XX_NET.FTDI.FT_STATUS err;
            UInt32 rd = 0;

            err = _ftdiHandler.Ftdi.GetRxBytesAvailable(ref rd);
            if (err != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return MI_STATUS.Mi_ERR_READ;
            }

            data = new byte[rd];

            if (rd == 0)
                return MI_STATUS.Mi_OK;

            UInt32 numBytesRead = 0;

            err = _ftdiHandler.Ftdi.Read(data, rd, ref numBytesRead);
            
            if (err != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return MI_STATUS.Mi_ERR_READ;
            }

            return MI_STATUS.Mi_OK;
        }

        private void flushD2XX() {
            // Clears both the receive and transmit buffers of the driver.
            _ftdiHandler.Ftdi.Purge(
                FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_RX | FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_TX
                );
            }

        /// <summary>
        /// Raise point used by stopDatalogger; the delegate is copied to a local before the null
        /// check.
        /// </summary>
        protected virtual void OnConnectionStatusChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ConnectionStatusChanged;
            handler?.Invoke(this, e);
        }
    }
}
