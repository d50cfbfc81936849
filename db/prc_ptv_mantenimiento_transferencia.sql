-- prc_ptv_mantenimiento_transferencia (clsTransferencia): transferencias de un lote entre bodegas y devoluciones al proveedor
-- (las registra UPDATE_DEVOLUCION de prc_ptv_mantenimiento_inventario). Estados (02_ajustes.sql): 1 PENDIENTE,
-- 2 RECIBIDA, 3 DEVOLUCION; RTO_DESCRIPCION y TRI_ESTADO traen su nombre. Texto vacio o id 0 no filtra.
-- Sentencias: INSERT_BODEGA (transferencia con el estado enviado, 1 pendiente; no mueve existencias; devuelve el TRI_ID
-- nuevo), SELECT_PENDIENTES (las pendientes), SELECT_LOTE (las transferencias, por lote, unidad, bodega de origen y de
-- destino), SELECT_UNO_BODEGA (una), UPDATE (recibe la transferencia intID: estado, cantidad recibida y observacion; solo
-- la cantidad recibida sale del lote en la bodega de origen y entra al de destino; devuelve el TRI_ID).
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funSelectPorLoteAdv y funSelectPorLoteCantidad: SELECT_LOTE o SELECT_PENDIENTES (filtran igual).
--   funSelectDevImpr: SELECT_DEV_IMPR, las devoluciones creadas entre datFechaElabora y datFechaCaduca, por usuario,
--     proveedor (intPruID, donde el metodo pone intTerID) e id.
--   funSelectUnaDevolucion: SELECT_UNA_DEVOLUCION, la devolucion intID.
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_transferencia(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPruID INT,
    IN varLote VARCHAR(50),
    IN datFechaElabora DATETIME,
    IN datFechaCaduca DATETIME,
    IN intCantidad INT,
    IN intCantidadRecibida INT,
    IN decCosto DECIMAL(18,4),
    IN decPVF DECIMAL(18,4),
    IN decMargen DECIMAL(18,4),
    IN intEstadoTransferencia INT,
    IN intOrigenID INT,
    IN intDestinoID INT,
    IN varUsuarioCrea VARCHAR(50),
    IN varSecTrans VARCHAR(50),
    IN varObservacion VARCHAR(300))
BEGIN
    DECLARE intInvID INT;
    CASE
    WHEN varSentencia IN ('SELECT_PENDIENTES', 'SELECT_LOTE') THEN
        SELECT * FROM vw_transferencia
        WHERE TRI_EMP_ID = intEmpID AND TRI_ESTADO_TRANSFERENCIA <> 3
          AND (varSentencia = 'SELECT_LOTE' OR TRI_ESTADO_TRANSFERENCIA = 1)
          AND IFNULL(TRI_LOTE, '') LIKE CONCAT('%', IFNULL(varLote, ''), '%')
          AND (IFNULL(intPruID, 0) = 0 OR TRI_PRU_ID = intPruID)
          AND (IFNULL(intOrigenID, 0) = 0 OR TRI_ID_ORIGEN = intOrigenID)
          AND (IFNULL(intDestinoID, 0) = 0 OR TRI_ID_DESTINO = intDestinoID)
        ORDER BY TRI_ID;
    WHEN varSentencia IN ('SELECT_UNO_BODEGA', 'SELECT_UNA_DEVOLUCION') THEN
        SELECT * FROM vw_transferencia
        WHERE TRI_EMP_ID = intEmpID AND TRI_ID = intID AND (varSentencia = 'SELECT_UNO_BODEGA' OR TRI_ESTADO_TRANSFERENCIA = 3);
    WHEN varSentencia = 'SELECT_DEV_IMPR' THEN
        SELECT * FROM vw_transferencia
        WHERE TRI_EMP_ID = intEmpID AND TRI_ESTADO_TRANSFERENCIA = 3
          AND DATE(TRI_FECHA_CREA) BETWEEN DATE(datFechaElabora) AND DATE(datFechaCaduca)
          AND IFNULL(TRI_USUARIO_CREA, '') LIKE CONCAT('%', IFNULL(varUsuarioCrea, ''), '%')
          AND (IFNULL(intPruID, 0) = 0 OR TRI_ID_DESTINO = intPruID)
          AND (IFNULL(intID, 0) = 0 OR TRI_ID = intID)
        ORDER BY TRI_ID;
    WHEN varSentencia = 'INSERT_BODEGA' THEN
        INSERT INTO ptv_transferencia (TRI_EMP_ID, TRI_PRU_ID, TRI_LOTE, TRI_FECHA_ELABORACION, TRI_FECHA_CADUCIDAD, TRI_CANTIDAD,
            TRI_CANTIDAD_RECIBIDA, TRI_COSTO, TRI_PVF, TRI_MARGEN, TRI_ESTADO_TRANSFERENCIA, TRI_ID_ORIGEN, TRI_ID_DESTINO, TRI_SEC_TRANSF,
            TRI_USUARIO_CREA, TRI_FECHA_CREA)
        VALUES (intEmpID, intPruID, varLote, datFechaElabora, datFechaCaduca, intCantidad, 0, decCosto, decPVF, decMargen,
            intEstadoTransferencia, intOrigenID, intDestinoID, varSecTrans, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS TRI_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_transferencia
        SET TRI_ESTADO_TRANSFERENCIA = intEstadoTransferencia, TRI_CANTIDAD_RECIBIDA = intCantidadRecibida,
            TRI_OBSERVACION = varObservacion, TRI_USUARIO_MODIFICA = varUsuarioCrea, TRI_FECHA_MODIFICA = NOW()
        WHERE TRI_ID = intID AND TRI_EMP_ID = intEmpID;
        SELECT TRI_PRU_ID, TRI_LOTE, TRI_ID_ORIGEN, TRI_ID_DESTINO, TRI_FECHA_ELABORACION, TRI_FECHA_CADUCIDAD, TRI_COSTO, TRI_PVF, TRI_MARGEN
        INTO intPruID, varLote, intOrigenID, intDestinoID, datFechaElabora, datFechaCaduca, decCosto, decPVF, decMargen
        FROM ptv_transferencia WHERE TRI_ID = intID AND TRI_EMP_ID = intEmpID;
        CALL prc_ptv_mover_lote(intEmpID, intPruID, intOrigenID, varLote, -intCantidadRecibida, varUsuarioCrea,
            NULL, NULL, NULL, NULL, NULL, 0, 0, intInvID);
        CALL prc_ptv_mover_lote(intEmpID, intPruID, intDestinoID, varLote, intCantidadRecibida, varUsuarioCrea,
            datFechaElabora, datFechaCaduca, decCosto, decPVF, decMargen, 0, 0, intInvID);
        SELECT intID AS TRI_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_transferencia', varSentencia);
    END CASE;
END //
DELIMITER ;
