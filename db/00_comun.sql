-- Comun a los procedimientos: el error de una sentencia que el procedimiento no conoce.
DELIMITER //
CREATE PROCEDURE prc_sentencia_desconocida(IN varProcedimiento VARCHAR(100), IN varSentencia VARCHAR(50))
BEGIN
    DECLARE varMensaje VARCHAR(200) DEFAULT CONCAT(varProcedimiento, ': sentencia desconocida ', IFNULL(varSentencia, 'NULL'));
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = varMensaje;
END //
DELIMITER ;

-- Comun a los movimientos de existencias: intCantidad unidades (negativas salen) del lote varLote de la unidad intPruID
-- en la bodega intBogID. Crea el registro de existencias (con intMinima e intMaxima) y el lote cuando faltan; un lote
-- nuevo sin fechas ni costos los toma del mismo lote de la unidad en otra bodega. Devuelve el INV_ID en intInvID.
DELIMITER //
CREATE PROCEDURE prc_ptv_mover_lote(IN intEmpID INT, IN intPruID INT, IN intBogID INT, IN varLote VARCHAR(50),
    IN intCantidad INT, IN varUsuario VARCHAR(50), IN datElabora DATETIME, IN datCaduca DATETIME, IN decCosto DECIMAL(18,4),
    IN decPVF DECIMAL(18,4), IN decMargen DECIMAL(18,4), IN intMinima INT, IN intMaxima INT, OUT intInvID INT)
BEGIN
    SET intInvID = (SELECT MIN(INV_ID) FROM ptv_inventario WHERE INV_EMP_ID = intEmpID AND PRU_ID = intPruID AND BOG_ID = intBogID);
    IF intInvID IS NULL THEN
        INSERT INTO ptv_inventario (INV_EMP_ID, PRU_ID, BOG_ID, INV_EXISTENCIA_MINIMA, INV_EXISTENCIA_MAXIMA, INV_EXISTENCIA_ACTUAL,
            INV_EXISTENCIA_RESERVADA, INV_ESTADO, INV_USUARIO_CREA, INV_FECHA_CREA)
        VALUES (intEmpID, intPruID, intBogID, IFNULL(intMinima, 0), IFNULL(intMaxima, 0), 0, 0, 1, varUsuario, NOW());
        SET intInvID = LAST_INSERT_ID();
    END IF;
    IF NOT EXISTS (SELECT 1 FROM ptv_det_inventario WHERE INV_ID = intInvID AND DEI_LOTE = varLote) THEN
        INSERT INTO ptv_det_inventario (INV_ID, DEI_LOTE, DEI_FECHA_ELABORACION, DEI_FECHA_CADUCIDAD, DEI_COSTO, DEI_PVF, DEI_MARGEN, DEI_CANTIDAD)
        SELECT intInvID, varLote, COALESCE(datElabora, MAX(d.DEI_FECHA_ELABORACION)), COALESCE(datCaduca, MAX(d.DEI_FECHA_CADUCIDAD)),
               COALESCE(decCosto, MAX(d.DEI_COSTO)), COALESCE(decPVF, MAX(d.DEI_PVF)), COALESCE(decMargen, MAX(d.DEI_MARGEN)), 0
        FROM ptv_det_inventario d JOIN ptv_inventario i ON i.INV_ID = d.INV_ID AND i.PRU_ID = intPruID AND i.INV_EMP_ID = intEmpID
        WHERE d.DEI_LOTE = varLote;
    END IF;
    UPDATE ptv_det_inventario SET DEI_CANTIDAD = DEI_CANTIDAD + intCantidad WHERE INV_ID = intInvID AND DEI_LOTE = varLote;
    UPDATE ptv_inventario
    SET INV_EXISTENCIA_ACTUAL = IFNULL(INV_EXISTENCIA_ACTUAL, 0) + intCantidad, INV_USUARIO_MODIFICA = varUsuario, INV_FECHA_MODIFICA = NOW()
    WHERE INV_ID = intInvID;
END //
DELIMITER ;
